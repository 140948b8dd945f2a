// Stand-in for the host's library file formats: the reader of the one plain text format that the
// stand-in uses for every library kind (.SchLib, .PcbLib, .IntLib, .DBLib, .SVNDBLib).
//
// The stand-in library file format
// --------------------------------
// One format for every kind; the kind comes from the file's extension. A text file, one statement
// per line: a KEYWORD (any case), a space, and the rest of the line as its value. Blank lines and
// lines starting with '#' are skipped, leading spaces are ignored. Fields of a value are separated
// by '|', a parameter is written NAME=VALUE.
//
// Library statements
//   GUID <guid>                  the library's GUID (optional; without it one is derived from the file's full path)
//   VISIBLE <name>|<name>|...    the parameter columns shown by default (optional)
//   KEY <field>                  a key field of the library, or of the current TABLE
//   TABLE <name>                 (.DBLib, .SVNDBLib) starts a table (a sub-library); the COMPONENTs after it are its rows
//   FILE <name>                  (.IntLib) starts an embedded file (a .SchLib, a .PcbLib, a simulation model file);
//   ...                          its lines follow as they are, up to
//   ENDFILE
// Items
//   COMPONENT <name>             a component: a symbol in a .SchLib, a row in a database table
//   FOOTPRINT <name>             a footprint in a .PcbLib
// Statements of the current item
//   DESCRIPTION <text>           its description (the hidden parameter "Description")
//   COMMENT <text>               its comment (the visible parameter "Comment")
//   ALIAS <name>                 another name of the same symbol
//   PARAM <name>=<value>         a visible parameter
//   HIDDENPARAM <name>=<value>   a hidden parameter
//   MODEL <kind>|<name>|<file>|<description>
//                                a model link: kind SCHLIB (symbol), PCBLIB (footprint) or SIM; the model's name;
//                                optionally its file (relative to the library's folder, or the name of a FILE
//                                embedded in the .IntLib) and its description
//   MAP <text>                   the pin map of the last MODEL (the port map of a SIM model)
//   MODELPARAM <name>=<value>    a parameter of the last MODEL (SIM: Kind, SubKind, Spice Prefix, Netlist, Excluded Parts, ...)
//   any other line (e.g. PIN 1 IN, PAD 1 0 0) is the item's graphics: kept, and hashed with the item.
//
// What each kind holds
//   .SchLib  its COMPONENTs, one entry per name and ALIAS; each one is its own symbol model (SCHLIB, its name, this file).
//   .PcbLib  its FOOTPRINTs; each one is its own footprint model (PCBLIB, its name, this file).
//   .IntLib  the COMPONENTs of its embedded .SchLib FILEs; a model whose file names an embedded FILE is read from
//            inside the .IntLib (IsVFSFile) and ExportVFSDataToFile writes that FILE's lines out.
//   .DBLib / .SVNDBLib  its TABLEs are the sub-libraries, with their KEY fields and their COMPONENT rows.
// The first model of each kind of a component is its default one. GUIDs of tables and components are derived
// from the library's GUID and their names. A symbol's graphical hash is the MD5 of its own lines; footprint
// hashes come from the file's MD5 (DXP.Utils.GetFileMD5Hash).
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace HostStandIn
{
    internal class LibraryParam
    {
        public string Name;
        public string Value;
        public bool Visible;
    }

    internal class LibraryModelLink
    {
        public string Kind;
        public string Name;
        public string File;
        public string Description;
        public string Map = string.Empty;
        public List<LibraryParam> Parameters = new List<LibraryParam>();
    }

    internal class LibraryItem
    {
        public bool IsFootprint;
        public string Name;
        public string Description = string.Empty;
        public string Comment;
        public List<string> Aliases = new List<string>();
        public List<LibraryParam> Parameters = new List<LibraryParam>();
        public List<LibraryModelLink> Models = new List<LibraryModelLink>();
        public List<string> Lines = new List<string>();
    }

    internal class LibraryTable
    {
        public string Name;
        public List<string> KeyFields = new List<string>();
        public List<LibraryItem> Items = new List<LibraryItem>();
    }

    internal class LibraryFile
    {
        public string Path;
        public string Guid;
        public string Visible = string.Empty;
        public List<string> KeyFields = new List<string>();
        public List<LibraryItem> Items = new List<LibraryItem>();
        public List<LibraryTable> Tables = new List<LibraryTable>();
        public Dictionary<string, List<string>> Files = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public static LibraryFile Load(string path)
        {
            string fullPath = System.IO.Path.GetFullPath(path);
            return Parse(fullPath, File.ReadAllLines(fullPath));
        }

        public static LibraryFile Parse(string path, IEnumerable<string> lines)
        {
            LibraryFile file = new LibraryFile { Path = path };
            LibraryTable table = null;
            LibraryItem item = null;
            LibraryModelLink model = null;
            List<string> embedded = null;
            foreach (string rawLine in lines)
            {
                string line = rawLine.Trim();
                if (embedded != null)
                {
                    if (line.Equals("ENDFILE", StringComparison.OrdinalIgnoreCase))
                        embedded = null;
                    else
                        embedded.Add(rawLine);
                    continue;
                }
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;

                int space = line.IndexOf(' ');
                string keyword = (space < 0 ? line : line.Substring(0, space)).ToUpperInvariant();
                string value = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
                switch (keyword)
                {
                    case "GUID":
                        file.Guid = value;
                        continue;
                    case "VISIBLE":
                        file.Visible = value;
                        continue;
                    case "KEY":
                        (table != null ? table.KeyFields : file.KeyFields).Add(value);
                        continue;
                    case "TABLE":
                        table = new LibraryTable { Name = value };
                        file.Tables.Add(table);
                        item = null;
                        continue;
                    case "FILE":
                        embedded = new List<string>();
                        file.Files[value] = embedded;
                        item = null;
                        continue;
                    case "COMPONENT":
                    case "FOOTPRINT":
                        item = new LibraryItem { Name = value, IsFootprint = keyword == "FOOTPRINT" };
                        (table != null ? table.Items : file.Items).Add(item);
                        model = null;
                        break;
                }
                if (item == null)
                    continue;

                item.Lines.Add(line);
                switch (keyword)
                {
                    case "DESCRIPTION":
                        item.Description = value;
                        break;
                    case "COMMENT":
                        item.Comment = value;
                        break;
                    case "ALIAS":
                        item.Aliases.Add(value);
                        break;
                    case "PARAM":
                    case "HIDDENPARAM":
                        item.Parameters.Add(ParseParam(value, keyword == "PARAM"));
                        break;
                    case "MODEL":
                        string[] fields = value.Split('|');
                        model = new LibraryModelLink
                        {
                            Kind = fields[0].Trim().ToUpperInvariant(),
                            Name = Field(fields, 1),
                            File = Field(fields, 2),
                            Description = Field(fields, 3)
                        };
                        item.Models.Add(model);
                        break;
                    case "MAP":
                        if (model != null)
                            model.Map = value;
                        break;
                    case "MODELPARAM":
                        if (model != null)
                            model.Parameters.Add(ParseParam(value, true));
                        break;
                }
            }
            if (string.IsNullOrEmpty(file.Guid))
                file.Guid = GuidOf(path);
            return file;
        }

        private static string Field(string[] fields, int index)
        {
            return index < fields.Length ? fields[index].Trim() : string.Empty;
        }

        private static LibraryParam ParseParam(string text, bool visible)
        {
            int equals = text.IndexOf('=');
            return new LibraryParam
            {
                Name = (equals < 0 ? text : text.Substring(0, equals)).Trim(),
                Value = equals < 0 ? string.Empty : text.Substring(equals + 1).Trim(),
                Visible = visible
            };
        }

        public static string Md5(byte[] data)
        {
            using (MD5 md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(data)).Replace("-", string.Empty);
        }

        public static string Md5(string text)
        {
            return Md5(Encoding.UTF8.GetBytes(text));
        }

        public static string GuidOf(string text)
        {
            using (MD5 md5 = MD5.Create())
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).ToString().ToUpper();
        }
    }
}

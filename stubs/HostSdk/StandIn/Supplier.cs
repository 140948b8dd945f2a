// Stand-in for the host's supplier search: it searches a plain supplier parts file instead of an
// online supplier service. Each line of the file is
//   supplier|supplier part number|manufacturer|manufacturer part number|description
// (blank lines and lines starting with # are skipped). The file's path is the setting
// SUPPLIER_PARTS_FILE (an environment variable read by Host.Start).
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using SCH;

namespace HostStandIn
{
    public class SupplierPartsFile : ISupplier
    {
        private readonly string path;

        public SupplierPartsFile(string path)
        {
            this.path = path;
        }

        /// <summary>select is written "supplier"."part number"; the first line of the file with both gives the part.</summary>
        public ISupplierRelationship SearchBySupplierPartNumber(string select, TSkipOptionSet options)
        {
            var terms = select.Split(new[] { "\".\"" }, StringSplitOptions.None).Select(t => t.Trim('"')).ToArray();
            if (terms.Length != 2 || !File.Exists(path))
            {
                return null;
            }
            return File.ReadAllLines(path)
                .Where(line => line.Trim().Length > 0 && !line.TrimStart().StartsWith("#"))
                .Select(line => line.Split('|').Select(f => f.Trim()).ToArray())
                .Where(f => f.Length >= 4 && string.Equals(f[0], terms[0], StringComparison.OrdinalIgnoreCase) && string.Equals(f[1], terms[1], StringComparison.OrdinalIgnoreCase))
                .Select(f => new SupplierPart(f))
                .FirstOrDefault();
        }

        private class SupplierPart : ISupplierRelationship
        {
            private readonly string[] fields;

            public SupplierPart(string[] fields)
            {
                this.fields = fields;
            }

            public string GetState_ProviderGUID()
            {
                // One stable GUID per supplier name.
                using (var md5 = MD5.Create())
                {
                    return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(fields[0].ToUpperInvariant()))).ToString().ToUpper();
                }
            }

            public string GetState_PartId() { return fields[1]; }
            public string GetState_ManufacturerName() { return fields[2]; }
            public string GetState_ManufacturerPartNumber() { return fields[3]; }
            public string GetState_Description() { return fields.Length > 4 ? fields[4] : string.Empty; }
        }
    }
}

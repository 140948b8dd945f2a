/*
 * Checks that the part catalog's fault exceptions build their reason and detail text from the
 * given arguments, and that part choice change lists and search requests survive a
 * DataContractSerializer write and read under the contract namespace.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using PartCatalog.Contracts;
using PartCatalog.Contracts.Data;
using PartCatalog.Contracts.Fault;
using Xunit;

namespace LibraryMigrator.Tests
{
    public class ContractTests
    {
        [Fact]
        public void FaultReasonsCarryTheFaultText()
        {
            var parameterFault = new ParameterFaultException("pageSize < 0");
            // Reason puts "Checking parameters - " in front of the text, while ToString gives back
            // the bare text.
            Assert.Equal("Checking parameters - pageSize < 0", parameterFault.Reason.ToString());
            Assert.Equal("pageSize < 0", parameterFault.ToString());

            var authenticationFault = new AuthenticationFaultException("expired", "Login");
            // The second argument goes in front of the message, joined by " - ", and Operation is
            // left null.
            Assert.Equal("Login - expired", authenticationFault.Detail.Message);
            Assert.Null(authenticationFault.Detail.Operation);
        }

        [Fact]
        public void PartChoiceChangesAndSearchFiltersRoundTripUnderTheContractNamespace()
        {
            var changes = new List<PartChoiceChange>
            {
                new PartChoiceChange { Action = ActionPartChoice.Added, PartChoice = new PartChoice { ComponentGuid = "C1", Mpn = "LM358", ManufacturerName = "TI" } },
                new PartChoiceChange { Action = ActionPartChoice.Removed, PartChoice = new PartChoice { ComponentGuid = "C2" } }
            };
            var serializer = new DataContractSerializer(typeof(List<PartChoiceChange>));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, changes);

            // The stream is decoded as UTF-8 so the XML text can be searched for the namespace and
            // for the enum written by member name.
            var xml = System.Text.Encoding.UTF8.GetString(stream.ToArray());
            Assert.Contains(Constants.ContractNamespace, xml);
            Assert.Contains(">Added<", xml);

            // The stream must be rewound after writing, or ReadObject would start at its end.
            stream.Position = 0;
            var copy = (List<PartChoiceChange>)serializer.ReadObject(stream);
            Assert.Equal(ActionPartChoice.Added, copy[0].Action);
            Assert.Equal("LM358", copy[0].PartChoice.Mpn);
            Assert.Equal(ActionPartChoice.Removed, copy[1].Action);
            Assert.Equal("C2", copy[1].PartChoice.ComponentGuid);

            // A search filter combines its members.
            var requestSerializer = new DataContractSerializer(typeof(PartSearchRequest));
            stream = new MemoryStream();
            // Two flags are combined, so the round trip must keep both bits, not just one member.
            requestSerializer.WriteObject(stream, new PartSearchRequest { FilterPartItem = FilterPartItem.InStock | FilterPartItem.Rohs });
            stream.Position = 0;
            Assert.Equal(FilterPartItem.InStock | FilterPartItem.Rohs, ((PartSearchRequest)requestSerializer.ReadObject(stream)).FilterPartItem);
        }
    }
}

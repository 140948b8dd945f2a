/*
 * Part catalog service client built from an endpoint address and a WCF binding. Both are passed
 * unchanged to the base class.
 */
using Altium.SDK;
using PartCatalog.Contracts;
using System.ServiceModel.Channels;


namespace LibraryMigrator.Classes
{
    class PartCatalogService : BaseClientService<IPartCatalogService>
    {
        public PartCatalogService(string urlAddress, Binding binding)
            : base(urlAddress, binding)
        {
        }
    }
}

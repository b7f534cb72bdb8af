/*
 * Extends Nest's CreateIndexDescriptor with an explicit Elasticsearch mapping for AirSpringDto
 * documents, to be chained when an index is created.
 */
using AutoMapper;
using ECommerce.Entity.DTOs.AirSprings;
using Nest;

namespace ECommerce.Service.Mapping
{
    public static class Mapping
    {
        public static CreateIndexDescriptor AirSpringMapping(this CreateIndexDescriptor descriptor)
        {
            // Id is a keyword, matched only as a whole value; the other eight fields are text,
            // tokenized for full-text search.
            return descriptor.Map<AirSpringDto>(r => r.Properties(b => b.Keyword(k => k.Name(c => c.Id)).Text(t => t.Name(c => c.OemNo)).Text(t => t.Name(c => c.OemTitle)).Text(t => t.Name(c => c.ManufacturerName)).Text(t => t.Name(c => c.ManufacturerNo)).Text(t => t.Name(c => c.Brand)).Text(t => t.Name(c => c.OrderCode)).Text(t => t.Name(c => c.OrderNo)).Text(t => t.Name(c => c.PModel))));
        }
    }
}

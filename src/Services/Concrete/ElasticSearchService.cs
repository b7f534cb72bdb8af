/*
 * Wraps an Elasticsearch client for the air-spring index. It creates the index if missing, adds,
 * bulk-adds and deletes documents, drops the index, and reads by id, by count or by keyword. Reads
 * return null when a document is not found or the response is invalid, and an empty list when a
 * valid search matches nothing.
 */
using ECommerce.Entity.DTOs.AirSprings;
using ECommerce.Service.Mapping;
using ECommerce.Service.Services.Abtractions;
using Elasticsearch.Net;
using Nest;

namespace ECommerce.Service.Services.Concrete
{
    /// <summary>
    /// The air-spring search index. Writes wait for the index to refresh, so a read right after
    /// them sees them.
    /// </summary>
    public class ElasticSearchService : IElasticSearchService
    {
        private readonly IElasticClient _client;

        public ElasticSearchService(IElasticClient client)
        {
            _client = client;
        }

        public async Task CheckIndex(string indexName)
        {
            // Checks first, so repeated calls create the index only once.
            var exists = await _client.Indices.ExistsAsync(indexName);
            if (!exists.Exists)
                await _client.Indices.CreateAsync(indexName, c => c.AirSpringMapping());
        }

        public async Task InsertDocument(string indexName, AirSpringDto dtos)
        {
            // NEST uses the DTO's Id property as the document id, so inserting the same id again
            // replaces the stored document.
            await _client.IndexAsync(dtos, i => i.Index(indexName).Refresh(Refresh.WaitFor));
        }

        public async Task DeleteIndex(string indexName)
        {
            await _client.Indices.DeleteAsync(indexName);
        }

        public async Task DeleteByDocument(string indexName, AirSpringDto dtos)
        {
            // Deletes by dtos.Id alone; the other fields are ignored.
            await _client.DeleteAsync<AirSpringDto>(dtos.Id, d => d.Index(indexName).Refresh(Refresh.WaitFor));
        }

        public async Task InsertBulkDocuments(string indexName, List<AirSpringDto> dtos)
        {
            // Sends one request for the whole list instead of one per document.
            await _client.BulkAsync(b => b.Index(indexName).IndexMany(dtos).Refresh(Refresh.WaitFor));
        }

        public async Task<AirSpringDto?> GetDocument(string indexName, string id)
        {
            var response = await _client.GetAsync<AirSpringDto>(id, g => g.Index(indexName));
            // When Found is false, for example for an unknown id, the result is null rather than
            // an empty DTO.
            return response.Found ? response.Source : null;
        }

        public async Task<List<AirSpringDto>?> GetDocuments(string indexName)
        {
            // No Size is given, so Elasticsearch returns its default first 10 hits, not the whole
            // index.
            var response = await _client.SearchAsync<AirSpringDto>(s => s.Index(indexName));
            return response.IsValid ? response.Documents.ToList() : null;
        }

        public async Task<List<AirSpringDto>?> GetAllDocuments(string indexName)
        {
            // Counts first, then asks for exactly that many hits; an empty index gives Size 0 and
            // an empty list.
            var count = await DocumentsCount(indexName);
            var response = await _client.SearchAsync<AirSpringDto>(s => s.Index(indexName).Size((int)count));
            return response.IsValid ? response.Documents.ToList() : null;
        }

        public async Task<long> DocumentsCount(string indexName)
        {
            var response = await _client.CountAsync<AirSpringDto>(c => c.Index(indexName));
            return response.Count;
        }

        /// <summary>
        /// say caps the number of hits returned.
        /// </summary>
        public async Task<List<AirSpringDto>?> SearchName(int say, string keyword, string indexName)
        {
            // The text fields that Mapping.AirSpringMapping declares.
            var response = await _client.SearchAsync<AirSpringDto>(s => s.Index(indexName).Size(say).Query(q => q.MultiMatch(m => m
                .Fields(f => f.Field(c => c.OemNo).Field(c => c.OemTitle).Field(c => c.ManufacturerName).Field(c => c.ManufacturerNo)
                    .Field(c => c.Brand).Field(c => c.OrderCode).Field(c => c.OrderNo).Field(c => c.PModel))
                .Query(keyword))));
            return response.IsValid ? response.Documents.ToList() : null;
        }
    }
}

/*
 * Declares asynchronous operations on a search index of AirSpringDto items, and every method takes
 * the index name, so the caller picks the index on each call.
 */
using ECommerce.Entity.DTOs.AirSprings;
using ECommerce.Entity.DTOs.Languages;

namespace ECommerce.Service.Services.Abtractions
{
    public interface IElasticSearchService
    {
        Task CheckIndex(string indexName);
        Task InsertDocument(string indexName, AirSpringDto dtos);
        Task DeleteIndex(string indexName);
        Task DeleteByDocument(string indexName, AirSpringDto dtos);
        Task InsertBulkDocuments(string indexName, List<AirSpringDto> dtos);
        /// <summary>
        /// Looks up an item by a string id rather than a Guid, and may return null.
        /// </summary>
        Task<AirSpringDto?> GetDocument(string indexName, string id);
        Task<List<AirSpringDto>?> GetDocuments(string indexName);
        Task<List<AirSpringDto>?> GetAllDocuments(string indexName);
        Task<long> DocumentsCount(string indexName);
        Task<List<AirSpringDto>?> SearchName(int say, string keyword, string indexName);
    }
}

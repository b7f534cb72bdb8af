/*
 * Catalog entries for air springs. The read and add DTOs hold the same fields, all of them
 * strings, including Weight and ProductionDate, and the add DTO takes four image URLs directly
 * instead of an uploaded file. AirSpringListDto carries one page of entities together with the
 * paging values used to fetch it.
 */
using ECommerce.Entity.Entities;

namespace ECommerce.Entity.DTOs.AirSprings
{
    public class AirSpringDto
    {
        public Guid Id { get; set; }
        public string? OrderCode { get; set; }
        public string? OrderNo { get; set; }
        public string? ReferenceNo { get; set; }
        public string? Description { get; set; }
        public string? Weight { get; set; }
        public string? InsidePallet { get; set; }
        public string? PalletSize { get; set; }
        public string? OemTitle { get; set; }
        public string? OemNo { get; set; }
        public string? ManufacturerName { get; set; }
        public string? ManufacturerNo { get; set; }
        public string? Brand { get; set; }
        public string? PModel { get; set; }
        public string? VehicleType { get; set; }
        public string? VehicleClass { get; set; }
        public string? ProductionDate { get; set; }
        public string? ImgUrl1 { get; set; }
        public string? ImgUrl2 { get; set; }
        public string? ImgUrl3 { get; set; }
        public string? ImgUrl4 { get; set; }
    }

    public class AirSpringAddDto
    {
        public string? OrderCode { get; set; }
        public string? OrderNo { get; set; }
        public string? ReferenceNo { get; set; }
        public string? Description { get; set; }
        public string? Weight { get; set; }
        public string? InsidePallet { get; set; }
        public string? PalletSize { get; set; }
        public string? OemTitle { get; set; }
        public string? OemNo { get; set; }
        public string? ManufacturerName { get; set; }
        public string? ManufacturerNo { get; set; }
        public string? Brand { get; set; }
        public string? PModel { get; set; }
        public string? VehicleType { get; set; }
        public string? VehicleClass { get; set; }
        public string? ProductionDate { get; set; }
        public string? ImgUrl1 { get; set; }
        public string? ImgUrl2 { get; set; }
        public string? ImgUrl3 { get; set; }
        public string? ImgUrl4 { get; set; }
    }

    public class AirSpringListDto
    {
        /// <summary>
        /// Holds entities rather than AirSpringDto, and starts as an empty list, so it is not null
        /// unless it is set to null.
        /// </summary>
        public List<AirSpring> AirSprings { get; set; } = new();
        /// <summary>
        /// Counts from 1, as GetAllPaginationAsync does: CurrentPage 2 with PageSize 20 matches
        /// rows 21 to 40 of the sort order.
        /// </summary>
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        public int TotalCount { get; set; }
        public bool IsAscending { get; set; }
    }
}

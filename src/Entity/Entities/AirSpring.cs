/*
 * Stores one air-spring part record: order and reference codes, OEM and manufacturer numbers,
 * brand, model, vehicle data and up to four image paths. Every field is a nullable string that the
 * constructor sets as given, with no parsing or checks.
 */
using ECommerce.Core.Entities;

namespace ECommerce.Entity.Entities
{
    public class AirSpring : EntityBase
    {
        public AirSpring()
        {
        }

        /// <summary>
        /// Copies its twenty arguments straight into the matching properties, so a null argument
        /// leaves that property null.
        /// </summary>
        public AirSpring(string? orderCode, string? orderNo, string? referenceNo, string? description, string? weight, string? insidePallet, string? palletSize, string? oemTitle, string? oemNo, string? manufacturerName, string? manufacturerNo, string? brand, string? pModel, string? vehicleType, string? vehicleClass, string? productionDate, string? imgUrl1, string? imgUrl2, string? imgUrl3, string? imgUrl4)
        {
            OrderCode = orderCode;
            OrderNo = orderNo;
            ReferenceNo = referenceNo;
            Description = description;
            Weight = weight;
            InsidePallet = insidePallet;
            PalletSize = palletSize;
            OemTitle = oemTitle;
            OemNo = oemNo;
            ManufacturerName = manufacturerName;
            ManufacturerNo = manufacturerNo;
            Brand = brand;
            PModel = pModel;
            VehicleType = vehicleType;
            VehicleClass = vehicleClass;
            ProductionDate = productionDate;
            ImgUrl1 = imgUrl1;
            ImgUrl2 = imgUrl2;
            ImgUrl3 = imgUrl3;
            ImgUrl4 = imgUrl4;
        }

        /// <summary>
        /// AirSpringDto has properties with these names: OrderCode, OrderNo, OemTitle, OemNo,
        /// ManufacturerName, ManufacturerNo, Brand and PModel. ElasticSearchService.SearchName
        /// matches keywords against those eight.
        /// </summary>
        public string? OrderCode { get; set; }
        public string? OrderNo { get; set; }
        public string? ReferenceNo { get; set; }
        public string? Description { get; set; }
        /// <summary>
        /// Weight is text, so it sorts and compares as a string: "10" comes before "9".
        /// </summary>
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
        /// <summary>
        /// ProductionDate is also text, and nothing here parses it as a date.
        /// </summary>
        public string? ProductionDate { get; set; }
        /// <summary>
        /// Four fixed image slots rather than a collection; an unused slot is simply null.
        /// </summary>
        public string? ImgUrl1 { get; set; }
        public string? ImgUrl2 { get; set; }
        public string? ImgUrl3 { get; set; }
        public string? ImgUrl4 { get; set; }
    }
}

/*
 * Translates between a SopObject kind plus a Guid and the generic pair of entity type name and
 * string id held by EntityTypeDto, in both directions. The four constant type names are the only
 * recognised values, and SetEntityType and GetEntityTypeId map them symmetrically, so a pair
 * produced by one round-trips through the other.
 */
using Jalrinix.AbpExtensions.Core.EntityExtensions;
using Jalrinix.WorkList.Sops;
using System;
using Volo.Abp.DependencyInjection;

namespace Jalrinix.WorkList.Sops
{
    public class SopEntityTypeHelper : ITransientDependency
    {
        /// <summary>
        /// Constants rather than readonly fields because the switch in GetEntityTypeId uses them as
        /// case labels.
        /// </summary>
        protected const string AssetEntityTypeName = "Jalrinix.EquipmentManagement.Devices.Device";
        protected const string AssetModelEntityTypeName = "Jalrinix.DeviceModelManagement.DeviceModels.DeviceModel";
        protected const string ProductTreeTypeName = "Jalrinix.ProductStructureManatement.ProductStructures.ProductTree";
        protected const string ProductTemplateTreeTypeName = "Jalrinix.ProductStructureManatement.ProductStructures.ProductTemplateTree";
        public EntityTypeDto SetEntityType(SopObject sopObject, Guid sopObjectId)
        {
            // An unlisted SopObject value leaves the type name empty while the id is still filled
            // in.
            string sopObjectTypeName = "";
            string sopObjectIdStr = sopObjectId.ToString();
            switch (sopObject)
            {
                case SopObject.ProductTemplateTree:
                    sopObjectTypeName = ProductTemplateTreeTypeName;
                    break;
                case SopObject.ProductTree:
                    sopObjectTypeName = ProductTreeTypeName;
                    break;
                case SopObject.Device:
                    sopObjectTypeName = AssetEntityTypeName;
                    break;
                case SopObject.DeviceModel:
                    sopObjectTypeName = AssetModelEntityTypeName;
                    break;
            }
            return new EntityTypeDto(sopObjectTypeName, sopObjectIdStr);
        }

        public ObjectTypeId GetEntityTypeId(EntityTypeDto entityTypeDto)
        {
            ObjectTypeId objectTypeId = new ObjectTypeId();
            // A null EntityId leaves SopObjectId at its default; a non-null string that is not a
            // Guid makes Guid.Parse throw.
            if (entityTypeDto.EntityId != null)
            {
                objectTypeId.SopObjectId = Guid.Parse(entityTypeDto.EntityId);
            }

            // Matching is exact and case-sensitive; an unknown name leaves SopObject at its
            // default value.
            switch (entityTypeDto.EntityTypeName)
            {
                case ProductTemplateTreeTypeName:
                    objectTypeId.SopObject = SopObject.ProductTemplateTree;
                    break;
                case ProductTreeTypeName:
                    objectTypeId.SopObject = SopObject.ProductTree;
                    break;
                case AssetEntityTypeName:
                    objectTypeId.SopObject = SopObject.Device;
                    break;
                case AssetModelEntityTypeName:
                    objectTypeId.SopObject = SopObject.DeviceModel;
                    break;
            }
            return objectTypeId;
        }
    }
}

// Stand-in for DotNetNuke.Entities.Profile (the DNN host): the profile properties a portal
// defines for its users, here DNN's standard ones, the same for every portal.
using System.Collections;

namespace DotNetNuke.Entities.Profile
{
    public class ProfilePropertyDefinition
    {
        public int PropertyDefinitionID { get; set; }
        public int PortalId { get; set; }
        public string PropertyName { get; set; }
    }

    public class ProfilePropertyDefinitionCollection : CollectionBase
    {
        public int Add(ProfilePropertyDefinition value)
        {
            return List.Add(value);
        }
    }

    public class ProfileController
    {
        private static readonly string[] Standard = { "FirstName", "LastName", "Biography", "Photo", "Website" };

        public static ProfilePropertyDefinitionCollection GetPropertyDefinitionsByPortal(int portalId)
        {
            var definitions = new ProfilePropertyDefinitionCollection();
            for (int i = 0; i < Standard.Length; i++)
                definitions.Add(new ProfilePropertyDefinition { PropertyDefinitionID = i + 1, PortalId = portalId, PropertyName = Standard[i] });
            return definitions;
        }

        /// <summary>The portal's property of that id, or null.</summary>
        public static ProfilePropertyDefinition GetPropertyDefinition(int definitionId, int portalId)
        {
            foreach (ProfilePropertyDefinition definition in GetPropertyDefinitionsByPortal(portalId))
                if (definition.PropertyDefinitionID == definitionId)
                    return definition;
            return null;
        }
    }
}

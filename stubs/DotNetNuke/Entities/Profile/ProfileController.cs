// Stand-in for DotNetNuke.Entities.Profile (the DNN host): the portal's user profile property
// definitions. The host stand-in defines none, so no id names a property.
namespace DotNetNuke.Entities.Profile
{
    public class ProfilePropertyDefinition
    {
        public int PropertyDefinitionId { get; set; }
        public string PropertyName { get; set; }
    }

    public class ProfileController
    {
        public static ProfilePropertyDefinition GetPropertyDefinition(int definitionId, int portalId)
        {
            return null;
        }
    }
}

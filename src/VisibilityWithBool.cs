// Stand-in for the game's KV.VisibilityWithBool inspector attribute, missing from the sources.
namespace KV
{
    /// <summary>
    /// Inspector attribute: show the field only while the named bool field has the given value.
    /// </summary>
    public class VisibilityWithBool : System.Attribute
    {
        public VisibilityWithBool(string name, bool value)
        {
        }
    }
}

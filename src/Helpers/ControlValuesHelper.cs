/*
 * Initializes the XmlHelper base with ControlValues.xml, "data" and "list/item".
 */
namespace IxtaVia.Helpers
{
    internal class ControlValuesHelper : XmlHelper
    {
        public ControlValuesHelper() : base()
        {
            XmlInitialize("ControlValues.xml", "data", "list/item");
        }
    }
}

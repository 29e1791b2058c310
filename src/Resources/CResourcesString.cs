/*
 * Hands out one shared ControlText through an instance property.
 */
namespace IxtaVia.Resources
{
    public class CResourcesString
    {
        public ControlText Resources
        {
            get { return m_oControlText; }
        }

        public CResourcesString()
        {
        }

        /// <summary>
        /// Static, so every CResourcesString object returns this same instance.
        /// </summary>
        private static ControlText m_oControlText = new ControlText();
    }
}

using System.IO;
using TelriRo.Xml;

namespace LanneRia.CustomControls
{
    /// <summary>
    /// Singleton class used to interface with all of your custom controls.
    /// </summary>
    public class CustomControlManager
    {
        private static CustomControlManager m_internalInstance;

        private CustomControlOptions m_customControlOptions = new CustomControlOptions();

        /// <summary>
        /// Default constructor.
        /// </summary>
        private CustomControlManager()
        {
        }

        /// <summary>
        /// Returns the singleton instance of this class.
        /// </summary>
        /// <returns>Singleton instance of CustomControlManager.</returns>
        public static CustomControlManager GetInstance()
        {
            if (m_internalInstance == null)
            {
                m_internalInstance = new CustomControlManager();
            }
            return m_internalInstance;
        }

        /// <summary>
        /// Loads in a <see cref="CustomControlOptions"/> class from an XML file.
        /// </summary>
        /// <param name="filename">The file to load from.</param>
        /// <param name="type">Type to load with.</param>
        /// <returns>Custom Control options from this file.</returns>
        public static CustomControlOptions LoadCustomControlOptions(string filename, System.Type type)
        {
            CustomControlOptions customControlOptions = new CustomControlOptions();
            if (File.Exists(filename))
            {
                customControlOptions = (CustomControlOptions) XmlUtils.ReadXmlFile(filename, type, 3, 20);
            }
            customControlOptions.IsSaved = true;
            return customControlOptions;
        }

        /// <summary>
        /// Saves out a <see cref="CustomControlOptions"/> class to an XML file.
        /// </summary>
        /// <param name="filename">The file to save to.</param>
        /// <param name="customControlOptions">Custom control options class to save.</param>
        /// <param name="type">Type to save with.</param>
        public static void SaveCustomControlOptions(string filename, CustomControlOptions customControlOptions, System.Type type)
        {
            XmlUtils.CreateXmlFile(filename, type, customControlOptions, true, 3, 20);
            customControlOptions.IsSaved = true;
        }

        /// <summary>
        /// Gets/sets custom control options.
        /// </summary>
        /// <value>Options to skin everything with.</value>
        public CustomControlOptions CustomControlOptions
        {
            get { return m_customControlOptions; }
            set { m_customControlOptions = value; }
        }
    }
}

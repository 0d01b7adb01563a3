/*
 * Holds the settings of a file search as properties that read and write through the Get and Set
 * members inherited from BindableClass, with defaults set in the constructor. The class is
 * XML-serializable, so XmlSerializer can save and restore it. The size and date filters each have
 * a check flag that turns them on.
 */
using System;
using System.Xml.Serialization;

namespace WelvaTix
{
    [Serializable]
    public class SearchVM : BindableClass
    {
        /// <summary>
        /// Plain public field outside the Get/Set store; XmlSerializer still writes it, since it
        /// serializes public fields.
        /// </summary>
        public long CalculatedFileSize = 0;

        /// <summary>
        /// XmlSerializer cannot serialize a System.Type, so this property is left out of the XML,
        /// while SelectedMethodName is still written.
        /// </summary>
        [XmlIgnore]
        public Type SelectedMethodType { get { return Get<Type>(); } set { Set(value); } }
        public string SelectedMethodName { get { return Get<string>(); } set { Set(value); } }
        public string WorkPath { get { return Get<string>(); } set { Set(value); } }
        public string SearchFilter { get { return Get<string>(); } set { Set(value); } }
        public int SearchIn { get { return Get<int>(); } set { Set(value); } }
        public int ApplyTo { get { return Get<int>(); } set { Set(value); } }

        public bool FileSizeCheck { get { return Get<bool>(); } set { Set(value); } }
        public bool FileDateCheck { get { return Get<bool>(); } set { Set(value); } }

        public int FileSizeType { get { return Get<int>(); } set { Set(value); } }

        public int FileSize { get { return Get<int>(); } set { Set(value); } }
        public int FileSizeUnit { get { return Get<int>(); } set { Set(value); } }

        public int FileDateType { get { return Get<int>(); } set { Set(value); } }

        public DateTime FileDate { get { return Get<DateTime>(); } set { Set(value); } }


        public bool FileAttrArchive { get { return Get<bool>(); } set { Set(value); } }
        public bool FileAttrReadOnly { get { return Get<bool>(); } set { Set(value); } }
        public bool FileAttrHidden { get { return Get<bool>(); } set { Set(value); } }
        public bool FileAttrSystem { get { return Get<bool>(); } set { Set(value); } }


        /// <summary>
        /// XmlSerializer runs this constructor before copying stored values in, so these defaults
        /// remain only for settings absent from the XML.
        /// </summary>
        public SearchVM()
        {
            WorkPath = string.Empty;
            SearchFilter = "*.*";
            // 0 matches SearchInIndexTypes.SearchInFolder, and ApplyTo 0 below matches
            // ApplyToIndexTypes.FileOnly.
            SearchIn = 0;
            ApplyTo = 0;

            FileSizeCheck = false;
            FileSizeType = 0;
            FileSize = 0;
            FileSizeUnit = 0;

            FileDateCheck = false;
            // Captured when the object is built, so a new search starts with the current date and
            // time.
            FileDate = DateTime.Now;
            FileDateType = 0;

            FileAttrArchive = false;
            FileAttrHidden = false;
            FileAttrReadOnly = false;
            FileAttrSystem = false;
        }

    }

    /// <summary>
    /// Index of the "Search in" choice: 0 is this folder only.
    /// </summary>
    public static class SearchInIndexTypes
    {
        public const int SearchInFolder = 0;
    }

    /// <summary>
    /// Index of the "Rename" choice: 0 is files.
    /// </summary>
    public static class ApplyToIndexTypes
    {
        public const int FileOnly = 0;
    }
}

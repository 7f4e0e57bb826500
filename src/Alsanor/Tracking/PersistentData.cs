using System.IO;
using System.Xml.Serialization;

using FileTools = Alsanor.Tracking.Tools.File;

namespace Alsanor.Tracking
{
    /// <summary>
    /// One value kept in one file as XML. Load reads it, or gives a new T when the file is missing
    /// or unreadable; Write saves it through a temporary file, so a failed write keeps the old one.
    /// </summary>
    public class PersistentData<T> where T : new()
    {
        private readonly string _path;

        public T data;

        public PersistentData(string path)
        {
            _path = path;
            data = new T();
        }

        public void Load()
        {
            data = new T();
            if (!System.IO.File.Exists(_path))
            {
                return;
            }

            try
            {
                using (var reader = new StreamReader(_path))
                {
                    var loaded = new XmlSerializer(typeof(T)).Deserialize(reader);
                    if (loaded != null)
                    {
                        data = (T) loaded;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Tools.Log.Error("PERSISTENT DATA : FAILED TO LOAD " + _path + " : " + ex.Message);
            }
        }

        public void Write()
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, data);
                FileTools.SafeWriteAllText(_path, writer.ToString());
            }
        }
    }
}

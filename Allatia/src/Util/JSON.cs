using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ALLATIA.Util
{
    /// <summary>
    /// JSON reading and writing of objects' public fields and properties (Newtonsoft.Json;
    /// [OnDeserialized] methods run after a read).
    /// </summary>
    public static class JSON
    {
        public static bool Write<T>(T obj, out string json)
        {
            try
            {
                json = JsonConvert.SerializeObject(obj);
                return true;
            }
            catch (Exception ex)
            {
                json = ex.Message;
                return false;
            }
        }

        public static bool Read<T>(string json, out T obj)
        {
            try
            {
                obj = JsonConvert.DeserializeObject<T>(json);
                return obj != null;
            }
            catch (Exception)
            {
                obj = default(T);
                return false;
            }
        }

        public static bool WriteToFile<T>(string file, T obj, out List<string> errors)
        {
            errors = new List<string>();
            string json;
            if (!Write(obj, out json))
            {
                errors.Add(json);
                return false;
            }
            try
            {
                File.WriteAllText(file, json);
                return true;
            }
            catch (Exception ex)
            {
                errors.Add(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads obj from the file; when nothing could be read, obj is a new T, so the caller still has an object.
        /// </summary>
        public static bool ReadFromFile<T>(string file, out T obj, out List<string> errors) where T : class, new()
        {
            errors = new List<string>();
            obj = default(T);
            try
            {
                List<string> readErrors = errors;
                JsonSerializerSettings settings = new JsonSerializerSettings();
                settings.Error = (sender, args) =>
                {
                    readErrors.Add(args.ErrorContext.Error.Message);
                    args.ErrorContext.Handled = true;
                };
                obj = JsonConvert.DeserializeObject<T>(File.ReadAllText(file), settings);
            }
            catch (Exception ex)
            {
                errors.Add(ex.Message);
            }
            bool read = obj != null && errors.Count == 0;
            obj = obj ?? new T();
            return read;
        }

        /// <summary>The JSON text indented.</summary>
        public static string PrettyPrint(string json)
        {
            return JToken.Parse(json).ToString(Formatting.Indented);
        }
    }
}

/*
 * Parses the JSON text once in the constructor, which throws unless it is an object, then converts
 * a top-level property to T on each Get; a missing key gives the default.
 */
using Newtonsoft.Json.Linq;

namespace asap.core
{
    /// <summary>
    /// 从游戏的JSON配置文件(Resources/config.json)读取配置
    /// </summary>
    public class JsonConfig : IConfig
    {
        private readonly JObject values;

        public JsonConfig(string json)
        {
            values = JObject.Parse(json);
        }

        public T Get<T>(string key, T defaultValue)
        {
            var value = values[key];
            return value == null ? defaultValue : value.ToObject<T>();
        }
    }
}

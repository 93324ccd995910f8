/*
 * Reads typed configuration values by string key.
 */
namespace asap.core
{
    public interface IConfig
    {
        /// <summary>
        /// 读取配置项，没有时返回默认值
        /// </summary>
        T Get<T>(string key, T defaultValue);
    }
}

namespace lorsanex
{
    /// <summary>
    /// SDK回调结果的公共类型
    /// </summary>
    public interface ITYSdkCallback
    {
    }
}

using System.Web.Script.Serialization;

namespace M_Model.Common
{
    /// <summary>
    /// JSON 转换
    /// </summary>
    public static class JsonExtensions
    {
        public static string ToJson(this object obj)
        {
            return new JavaScriptSerializer().Serialize(obj);
        }
    }
}

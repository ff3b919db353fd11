using System.Drawing;

namespace M_Model
{
    /// <summary>
    /// 清空窗体的一个步骤
    /// </summary>
    public class M_ClearTable
    {
        public int Index { get; set; }
        public int Way { get; set; }
        public int TimeSpan { get; set; }
        public int Step { get; set; }
        public M_HotKey KeyGroup { get; set; } = new M_HotKey();
        public Point? Location { get; set; }
        public bool EnableHuitian { get; set; }
    }
}

using System.Collections.Generic;

namespace M_Model
{
    /// <summary>
    /// 票机打印证票设置
    /// </summary>
    public class M_TicketSet
    {
        public string OverContent { get; set; }
        public string PrinterShopName { get; set; }
        public List<M_PayTicketSetItem> PayTicketSetArray { get; set; } = new List<M_PayTicketSetItem>();
    }

    /// <summary>
    /// 证票设置项
    /// </summary>
    public class M_PayTicketSetItem
    {
        public string Name { get; set; }
        public bool Checked { get; set; }
    }
}

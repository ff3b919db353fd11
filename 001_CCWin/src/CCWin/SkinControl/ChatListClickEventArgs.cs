/*
 * Holds one ChatListSubItem, set only by the constructor and exposed read-only through
 * SelectSubItem.
 */
namespace CCWin.SkinControl
{
    public class ChatListClickEventArgs
    {
        private ChatListSubItem _subitem;
        public ChatListSubItem SelectSubItem
        {
            get { return _subitem; }

        }
        /// <summary>
        /// A null argument is stored and later returned as is.
        /// </summary>
        public ChatListClickEventArgs(ChatListSubItem selectsubitem)
        {
            _subitem = selectsubitem;
        }
    }
}

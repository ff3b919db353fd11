namespace CCWin.SkinControl
{
    /// <summary>
    /// Carries two chat list sub-items to event handlers, the one under the mouse and the selected
    /// one, both fixed at construction and exposed read-only.
    /// </summary>
    public class ChatListEventArgs
    {
        private ChatListSubItem _MouseOnSubItem;

        public ChatListSubItem MouseOnSubItem
        {
            get
            {
                return _MouseOnSubItem;
            }
        }
        private ChatListSubItem _SelectSubItem;

        public ChatListSubItem SelectSubItem
        {
            get
            {
                return _SelectSubItem;
            }
        }
        /// <summary>
        /// Stores both arguments as given, without checks, so a null reaches the matching property
        /// unchanged.
        /// </summary>
        public ChatListEventArgs(ChatListSubItem mouseonsubitem, ChatListSubItem selectsubitem)
        {
            this._MouseOnSubItem = mouseonsubitem;

            this._SelectSubItem = selectsubitem;
        }
    }
}

/*
 * Holds one chat message as text, font and colour, plus embedded emotions and images keyed by
 * their character position in the text. Each Add method creates its dictionary on first use, so
 * callers that read either dictionary must handle null until then.
 */
using System.Collections.Generic;
using System.Drawing;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 一条聊天消息：文字、字体、颜色，以及嵌入的表情和图片。
    /// 每个嵌入对象在 Text 中占一个字符，位置即该字符的下标（从 Text 开头算起）。
    /// </summary>
    public class ChatBoxContent
    {
        /// <summary>
        /// Only PicturePositions starts as an empty list; both dictionaries stay null after
        /// construction.
        /// </summary>
        public ChatBoxContent(string text, Font font, Color color)
        {
            this.Text = text;
            this.Font = font;
            this.Color = color;
            this.PicturePositions = new List<uint>();
        }

        public string Text { get; set; }

        public Font Font { get; set; }

        public Color Color { get; set; }

        /// <summary>
        /// 所有嵌入对象（表情和图片）的位置
        /// </summary>
        public List<uint> PicturePositions { get; set; }

        /// <summary>
        /// 表情：位置 → 表情ID；没有表情时为 null
        /// </summary>
        public Dictionary<uint, uint> EmotionDictionary { get; set; }

        /// <summary>
        /// 非表情图片：位置 → 图片；没有图片时为 null
        /// </summary>
        public Dictionary<uint, Image> ForeignImageDictionary { get; set; }

        /// <summary>
        /// 记下位置 position 上的图片；不改动 PicturePositions。
        /// </summary>
        public void AddForeignImage(uint position, Image image)
        {
            if (this.ForeignImageDictionary == null)
            {
                this.ForeignImageDictionary = new Dictionary<uint, Image>();
            }
            // The indexer assignment makes a second image at the same position replace the first
            // instead of throwing.
            this.ForeignImageDictionary[position] = image;
        }

        /// <summary>
        /// 记下位置 position 上的表情；不改动 PicturePositions。
        /// </summary>
        public void AddEmotion(uint position, uint emotionID)
        {
            if (this.EmotionDictionary == null)
            {
                this.EmotionDictionary = new Dictionary<uint, uint>();
            }
            // As with images, a repeated position overwrites the earlier emotion ID.
            this.EmotionDictionary[position] = emotionID;
        }
    }
}

/*
 * Stores the title, text, expanded text, image list and help topic of a ribbon tooltip as plain
 * properties, with no validation.
 */
using System.Collections.Generic;
using ZwRibbonBase;

namespace RalreLix
{
    public class ZwTooltip : IWPFToolTip
    {
        protected string mTitle;
        protected string mText;
        protected string mExpandText;
        protected List<string> mExpandImages;
        /// <summary>
        /// Kept as a plain string; nothing here looks up or checks the topic.
        /// </summary>
        protected string mHelpTopic;

        /// <summary>
        /// Title, Text, ExpandText and HelpTopic return exactly what was last assigned, null
        /// included, and start as null.
        /// </summary>
        public string Title
        {
            get
            {
                return mTitle;
            }
            set
            {
                mTitle = value;
            }
        }

        public string Text
        {
            get
            {
                return mText;
            }
            set
            {
                mText = value;
            }
        }

        public string ExpandText
        {
            get
            {
                return mExpandText;
            }
            set
            {
                mExpandText = value;
            }
        }
        public List<string> ExpandImages
        {
            get
            {
                return mExpandImages;
            }
            set
            {
               
            }
        }

        public string HelpTopic
        {
            get
            {
                return mHelpTopic;
            }
            set
            {
                mHelpTopic = value;
            }
        }
    }
}

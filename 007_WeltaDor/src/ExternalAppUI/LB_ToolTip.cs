/*
 * Holds a tooltip's title and body, plus expanded text, video and image paths.
 */
namespace ExternalAppUI
{
    public struct LB_ToolTip
    {
        public string strTitle;
        public string strContent;
        public string strExpandedContent;
        public string strExpandedVideoPath;
        public string strExpandedImagePath;

    }
}

namespace SelriVel.UI.MailPreview
{
    /// <summary>
    /// What the Attachment Preview dialog needs to preview an attachment object.
    /// </summary>
    public class attachmentPreviewParams
    {
        public string _SelectedAttachmentName;
        public object _PreviewAttchmentObject;
    }
}

/*
 * Shows one mail attachment in a fixed dialog, built either from a name, a path and the file's
 * bytes or from a parameter object that carries an item object. When the form is first shown, the
 * Shown handler picks what goes into the panel: a stretched no-preview picture, a PDF control fed
 * with the path and bytes, or a generic preview control that opens the file or the object. The two
 * preview controls live in fields so that a later preview, the closing handler and Dispose can
 * hide or release them through DisposeMembers. The Shown handler sets the shared
 * MessageClass.obj_isCopyDone flag to true when it finishes, the opposite of what showProcess
 * sets. Helper methods clean up file names, map Office extensions to an application and format,
 * read the installed Office version from the registry and register a library silently through
 * regsvr32.
 */
#region Namespace

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using SelriVel.UI.MailExaminer;
using System.Runtime.InteropServices;
using System.Diagnostics;

using Microsoft.Win32;              //  required to read the Office install path from the registry

#endregion

namespace SelriVel.UI.MailPreview.Forms
{
    /// <summary>
    /// The window title grows from the designer text plus the attachment name. Shown picks the
    /// preview from the fields set by the constructor that was used.
    /// </summary>
    public class AttachmentPreview : Form
    {

        #region Class Variables

        /// <summary>
        /// Also used as the form's Name and as the class label in every error log call.
        /// </summary>
        public const string CLASS_NAME = "AttachmentPreview";

        #endregion

        #region class variables

        /// <summary>
        /// Path handed to the PDF control and to the generic preview control. Only the byte-array
        /// constructor sets it.
        /// </summary>
        private string m_AttachmentPath;
        /// <summary>
        /// Later replaced by its cleaned-up form in the Shown handler, which also takes the
        /// extension from it.
        /// </summary>
        private string m_strAttchmentName;
        /// <summary>
        /// Defaults to Text. Only the ActivexControl value lets Shown build a PDF or document
        /// preview.
        /// </summary>
        MailControl.PreviewAttachmentInControl m_prevAttachInControl = MailControl.PreviewAttachmentInControl.Text;
        public static System.Collections.Specialized.ListDictionary
            m_objListDictionaryExtension;
        /// <summary>
        /// Created on the first PDF preview and reused afterwards. DisposeMembers disposes it and
        /// sets it back to null.
        /// </summary>
        public SelriVel.UI.MailExaminer.UserControls.SysPDFPreview m_objPdfPreviewControl;

        /// <summary>
        /// Replaced by a new control on each document or object preview, after the old one is
        /// disposed.
        /// </summary>
        private PreviewHandlers.MainPreviewControl m_PreviewHandler = null;
        /// <summary>
        /// A null value here makes Shown show the no-preview picture and stop.
        /// </summary>
        public byte[] m_objAttachmentByteArray;

        /// <summary>
        /// Item handed to the generic preview control when isObjectPreview is true.
        /// </summary>
        private object m_previewObject = null;
        /// <summary>
        /// Only the parameter constructor sets this, so a form built from bytes always takes the
        /// file path in Shown.
        /// </summary>
        private bool isObjectPreview = false;
        private Event_Attachment_ReturnParams returnParams;

        #endregion

        #region Constructors

        /// <summary>
        /// This constructor is used to preview an attachment from its path and content.
        /// </summary>
        /// <param name="SelectedAttachmentName"></param>
        /// <param name="AttachmentPath"></param>
        /// <param name="prevAttachInControl"></param>
        /// <param name="p_objAttachmentByteArray"></param>
        public AttachmentPreview(string SelectedAttachmentName, string AttachmentPath, MailControl.PreviewAttachmentInControl prevAttachInControl, byte[] p_objAttachmentByteArray)
        {
            // Any failure below is logged, and the form stays with whatever fields were set before
            // the exception.
            try
            {
                // The inner catch discards any failure from the designer code, so the title and
                // fields are still assigned.
                try
                {
                    InitializeComponent();
                }
                catch { }

                // For example, "report.pdf" turns the designer title into "Attachment
                // Preview(report.pdf)". A null or empty name gives "Attachment Preview(untitled)".
                if (SelectedAttachmentName == null || SelectedAttachmentName == "")
                {
                    this.Text += "(untitled)";
                }
                else
                {
                    this.Text += "(" + SelectedAttachmentName + ")";
                }
                m_prevAttachInControl = prevAttachInControl;
                m_AttachmentPath = AttachmentPath;
                m_strAttchmentName = SelectedAttachmentName;
                // The form holds this reference and later hands it to the PDF control.
                m_objAttachmentByteArray = p_objAttachmentByteArray;
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, ex);
            }
            finally
            {
                // This clears only the parameter. The field assigned above keeps its reference to
                // the array.
                p_objAttachmentByteArray = null;
            }
        }

        /// <summary>
        /// This constructor is used to preview an attachment object in a new window.
        /// </summary>
        /// <param name="pAttachmentPreviewParams"></param>
        public AttachmentPreview(attachmentPreviewParams pAttachmentPreviewParams)
        {
            // Fields this constructor does not set stay at their defaults. In particular the byte
            // array stays null.
            try
            {
                try
                {
                    InitializeComponent();
                }
                catch { }

                // The title is built the same way as in the other constructor.
                if (pAttachmentPreviewParams._SelectedAttachmentName == null ||
                    pAttachmentPreviewParams._SelectedAttachmentName == "")
                {
                    this.Text += "(untitled)";
                }
                else
                {
                    this.Text += "(" + pAttachmentPreviewParams._SelectedAttachmentName + ")";
                }

                m_strAttchmentName = pAttachmentPreviewParams._SelectedAttachmentName;

                m_previewObject = pAttachmentPreviewParams._PreviewAttchmentObject;
                // A null item leaves isObjectPreview false. Shown then finds no byte array and
                // shows the no-preview picture.
                if (m_previewObject != null)
                {
                    // The check compares the item's ToString result, which is its full type name
                    // unless the type overrides it. Items matching any of these four names take
                    // the byte-array path, where the null array leads to the no-preview picture.
                    // Every other item is previewed as an object.
                    if (m_previewObject.ToString() == "CDT.SysMessagingItems.AppointmentItem"
                        || m_previewObject.ToString() == "CDT.SysMessagingItems.TaskItem"
                        || m_previewObject.ToString() == "CDT.SysMessagingItems.JournalItem"
                        || m_previewObject.ToString() == "CDT.SysMessagingItems.NoteItem")
                    {
                        isObjectPreview = false;
                    }
                    else
                    {
                        isObjectPreview = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, ex);
            }
        }
        #endregion

        /// <summary>
        /// IF given file name contains an invalid character such as * or #, then
        /// that character is replaced with _.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public string RemoveInvalidCharsFromFileName(string filename)
        {
            // The copy of the original name is not read again in this method.
            string filenameOrig = filename;

            string extension = null;

            try
            {
                // Each character the platform rejects in file names is replaced with an
                // underscore, so "a*b?.txt" becomes "a_b_.txt". A null name makes the first
                // Replace throw, and the catch returns null.
                foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                {
                    filename = filename.Replace(c, '_');
                }

                // Long names are cut to leave room for the extension. For a 300-character name
                // ending in ".pdf", the extension length is 4, so 245 characters are kept and
                // ".pdf" is added back, giving 249.
                if (filename.Length > 250)
                {
                    extension = Path.GetExtension(filename);
                    // If the extension is 249 characters or longer, the length is negative and
                    // Substring throws. The catch then returns the name with its characters
                    // replaced but at full length.
                    filename = filename.Substring(0, 249 - extension.Length);

                    // The extension is appended back when the shortened name does not end with
                    // it.
                    if (!filename.EndsWith(extension))
                    {
                        filename += extension;
                    }

                }

            }
            catch (Exception)
            {
            }

            // Failures are swallowed, so the caller always gets the name as far as it was
            // processed.
            return filename;

        }
        /// <summary>
        /// This will register some dlls
        /// </summary>
        internal void Registar_Dlls(string filePath)
        {
            // The arguments come out as /s "C:\dir\lib.dll". The quotes keep paths with spaces
            // together, and /s stops regsvr32 from showing its message boxes.
            try
            {
                string args = @"/s " + "\"" + filePath + "\"";

                Process objProcess = new Process();

                objProcess.StartInfo.FileName = "regsvr32.exe";
                objProcess.StartInfo.Arguments = args;
                objProcess.StartInfo.UseShellExecute = false;
                objProcess.StartInfo.CreateNoWindow = true;
                objProcess.StartInfo.RedirectStandardOutput = true;
                // The method blocks the caller until regsvr32 exits. Start or wait failures are
                // swallowed without a log entry.
                objProcess.Start();
                objProcess.WaitForExit();
                objProcess.Close();
            }
            catch (Exception) { }

        }

        #region Form Events
        private void AttachmentPreview_Load(object sender, EventArgs e)
        {
        }

        #region webBrowser Events
        private void webBrowser_AttachmentPreview_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // The form is re-enabled once the browser has finished loading its document.
            this.Enabled = true;
        }
        private void m_objBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// This will write the "no preview available" picture next to the executing assembly
        /// if it does not exist yet.
        /// </summary>
        public void CreateNOpreviewAvailable()
        {
            // Writes the picture from MessageClass.NoPreviewAvailableBytes to the shared path that
            // Shown loads with Image.FromFile. Shown calls this first so that the file exists
            // before it is read.
            byte[] objByteArray = null;
            try
            {
                objByteArray = MessageClass.NoPreviewAvailableBytes;
                // An existing file is left as it is and is not compared with the bytes.
                // FileMode.Create would overwrite it.
                if (!File.Exists(MessageClass.str_Image_NoPreviewAvailableFilePath))
                {
                    FileStream strm = new FileStream(MessageClass.str_Image_NoPreviewAvailableFilePath, FileMode.Create);
                    strm.Write(objByteArray, 0, objByteArray.Length);
                    strm.Close();
                }
            }
            catch (Exception ex)
            {
                // A write failure is only logged, so the later Image.FromFile call in Shown fails
                // on a missing file and logs there.
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "CreateNOpreviewAvailable", ex);
            }
            finally
            {
                objByteArray = null;
            }
        }



        /// <summary>
        /// Marks the copying as not yet done.
        /// </summary>
        internal void showProcess()
        {
            try
            {
                // Sets the shared flag to false. The Shown handler's finally block sets it back to
                // true once a preview attempt ends.
                MessageClass.obj_isCopyDone = false;
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "showProcess", ex);
            }
        }

        /// <summary>
        /// Returns the MS Office file type and version for the given file's extension,
        /// or null if it is not a known MS Office file.
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>

        private MSOfficeFileDetails GetMSOfficeFileVersionAndType(string FilePath)
        {
            // The table is rebuilt on each call. Keys are lower-case extensions without the dot,
            // and none repeats, so the Add calls do not throw.
            Dictionary<string, MSOfficeFileDetails> lstMSOfficeFileDetails = new Dictionary<string, MSOfficeFileDetails>();
            MSOfficeFileDetails objMSOfficeFileDetails = null;

            try
            {
                lstMSOfficeFileDetails.Add("docx", new MSOfficeFileDetails("docx", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));
                lstMSOfficeFileDetails.Add("docm", new MSOfficeFileDetails("docm", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));
                lstMSOfficeFileDetails.Add("dotx", new MSOfficeFileDetails("dotx", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));
                lstMSOfficeFileDetails.Add("dotm", new MSOfficeFileDetails("dotm", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));
                lstMSOfficeFileDetails.Add("xlsx", new MSOfficeFileDetails("xlsx", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                lstMSOfficeFileDetails.Add("xlsm", new MSOfficeFileDetails("xlsm", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                lstMSOfficeFileDetails.Add("xltx", new MSOfficeFileDetails("xltx", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                lstMSOfficeFileDetails.Add("xltm", new MSOfficeFileDetails("xltm", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                lstMSOfficeFileDetails.Add("xlsb", new MSOfficeFileDetails("xlsb", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                lstMSOfficeFileDetails.Add("xlam", new MSOfficeFileDetails("xlam", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                lstMSOfficeFileDetails.Add("xll", new MSOfficeFileDetails("xll", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                lstMSOfficeFileDetails.Add("pptx", new MSOfficeFileDetails("pptx", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                lstMSOfficeFileDetails.Add("pptm", new MSOfficeFileDetails("pptm", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                lstMSOfficeFileDetails.Add("potx", new MSOfficeFileDetails("potx", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                lstMSOfficeFileDetails.Add("potm", new MSOfficeFileDetails("potm", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                lstMSOfficeFileDetails.Add("ppam", new MSOfficeFileDetails("ppam", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                lstMSOfficeFileDetails.Add("ppsx", new MSOfficeFileDetails("ppsx", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                lstMSOfficeFileDetails.Add("ppsm", new MSOfficeFileDetails("ppsm", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                lstMSOfficeFileDetails.Add("doc", new MSOfficeFileDetails("doc", MSOfficeFileType.Word, OfficeComponent.WORD2003ORBELOW));
                lstMSOfficeFileDetails.Add("ppt", new MSOfficeFileDetails("ppt", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2003ORBELOW));
                lstMSOfficeFileDetails.Add("csv", new MSOfficeFileDetails("csv", MSOfficeFileType.Excel, OfficeComponent.EXCEL2003ORBELOW));
                lstMSOfficeFileDetails.Add("xls", new MSOfficeFileDetails("xls", MSOfficeFileType.Excel, OfficeComponent.EXCEL2003ORBELOW));
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "isMSOfficeFileOfVersion2007", ex);
            }

            // A null path or a path without an extension is thrown here only to be logged, and the
            // method returns null.
            try
            {
                string strFileExtension;
                if (string.IsNullOrEmpty(FilePath))
                {
                    throw new Exception("File Path is null.");
                }

                strFileExtension = Path.GetExtension(FilePath);
                if (string.IsNullOrEmpty(strFileExtension))
                {
                    throw new Exception("Invalid File. File does not have any extension");
                }

                strFileExtension = strFileExtension.TrimStart('.');

                // The lookup ignores case through ToLower. "Book.XLSX" gives "xlsx" and returns
                // Excel with EXCEL2007ORABOVE. An extension not in the table returns null without
                // logging.
                if (lstMSOfficeFileDetails.ContainsKey(strFileExtension.ToLower()))
                {
                    objMSOfficeFileDetails = lstMSOfficeFileDetails[strFileExtension.ToLower()];
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "isMSOfficeFileOfVersion2007", ex);
            }
            return objMSOfficeFileDetails;
        }

        /// <summary>
        /// The application that opens a file, as paired with its extension in
        /// GetMSOfficeFileVersionAndType.
        /// </summary>
        internal enum MSOfficeFileType
        {
            Word,
            Powerpoint,
            Excel
        }

        /// <summary>
        /// Each application appears in two forms, up to 2003 and from 2007. GetOfficeComponentPath
        /// takes the up-to-2003 value as its input and returns NONE when it cannot tell the
        /// version.
        /// </summary>
        internal enum OfficeComponent
        {
            NONE,
            WORD2003ORBELOW,
            WORD2007ORABOVE,
            EXCEL2003ORBELOW,
            EXCEL2007ORABOVE,
            PPT2003ORBELOW,
            PPT2007ORABOVE
        }

        /// <summary>
        /// Holds one OfficeComponent per application: Word, Excel and PowerPoint.
        /// </summary>
        internal class OfficeComponentVersion
        {
            internal OfficeComponent word;
            internal OfficeComponent excel;
            internal OfficeComponent ppt;

            internal OfficeComponentVersion(OfficeComponent word, OfficeComponent excel, OfficeComponent ppt)
            {
                this.word = word;
                this.excel = excel;
                this.ppt = ppt;
            }
        }

        internal static OfficeComponentVersion OFFICEINSTALLED;

        internal class MSOfficeFileDetails
        {
            internal string extension;
            internal MSOfficeFileType FileType;
            /// <summary>
            /// The only constructor always overwrites this initial value.
            /// </summary>
            internal OfficeComponent OfficeVersion = OfficeComponent.EXCEL2007ORABOVE;

            internal MSOfficeFileDetails(string ext, MSOfficeFileType filetype, OfficeComponent officeVer)
            {
                extension = ext;
                FileType = filetype;
                OfficeVersion = officeVer;
            }
        }

        /// <summary>
        /// Compares a given file's extension with a list of <extensions/> and returns true
        /// if there is a match</summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        private bool IsFileOfTypeMSOffice(string FilePath)
        {
            // This holds the same extensions as the table in GetMSOfficeFileVersionAndType, so
            // both methods agree on which files count as Office files.
            bool bResult = false;
            string[] ExtensionList = new string[] { "docx", "docm", "dotx", "dotm",// Word Extensions
                                                     "xlsx", "xlsm", "xltx", "xltm", "xlsb", "xlam", "xll",// Excel Extensions
                                                     "pptx", "pptm", "potx", "potm", "ppam", "ppsx", "ppsm",// Powerpoint Extensions
                                                     "doc","ppt", "csv", "xls"};// Other Extensions

            // A null path or a missing extension is logged, and the method returns false.
            try
            {
                string strFileExtension;
                if (string.IsNullOrEmpty(FilePath))
                {
                    throw new Exception("File Path is null.");
                }

                strFileExtension = Path.GetExtension(FilePath);
                if (string.IsNullOrEmpty(strFileExtension))
                {
                    throw new Exception("Invalid File. File does not have any extension");
                }

                strFileExtension = strFileExtension.TrimStart('.');

                // The match ignores case, so "DOCX" matches "docx". The loop stops at the first
                // match.
                for (int intIndex = 0; intIndex < ExtensionList.Length; intIndex++)
                {
                    try
                    {
                        if (ExtensionList[intIndex] != "" && ExtensionList[intIndex].ToLower() == strFileExtension.ToLower())
                        {
                            bResult = true;
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageClass.m_objLogFile.LogError(CLASS_NAME, "IsFileOfTypeMSOffice", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "IsFileOfTypeMSOffice", ex);
            }

            return bResult;
        }

        /// <summary>
        /// this will be used to dispose the object.
        /// </summary>
        private void DisposeMembers()
        {
            // Setting each field to null after Dispose makes a second call, from FormClosing and
            // then from Dispose, do nothing.
            try
            {
                if (m_objPdfPreviewControl != null)
                {
                    m_objPdfPreviewControl.Dispose();
                    m_objPdfPreviewControl = null;
                }

                if (m_PreviewHandler != null)
                {
                    m_PreviewHandler.Dispose();
                    m_PreviewHandler = null;
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, " DisposeMembers", ex);
            }
        }

        /// <summary>
        /// This will find the path of the MS-Office Components (like Excel, PowerPoint, etc..) within the system registry
        /// and tell from it whether the installed version is 2007 or above.
        /// </summary>
        /// <param name="p_officeComponent"></param>
        /// <returns></returns>
        private OfficeComponent GetOfficeComponentPath(OfficeComponent p_officeComponent)
        {
            // Stays empty unless a registry App Paths entry for the application gives a Path
            // value. An empty path ends in NONE.
            string path = string.Empty;
            string officeApplication = string.Empty;

            try
            {
                // Only the three up-to-2003 values choose an executable. Any other input leaves
                // the name empty, and no version can be derived from it.
                switch (p_officeComponent)
                {
                    case OfficeComponent.WORD2003ORBELOW:
                        officeApplication = "winword.exe";
                        break;
                    case OfficeComponent.EXCEL2003ORBELOW:
                        officeApplication = "excel.exe";
                        break;
                    case OfficeComponent.PPT2003ORBELOW:
                        officeApplication = "powerpnt.exe";
                        break;
                }

                // The current user's App Paths entry is read first. The local machine entry is
                // read only when that gives no path.
                RegistryKey localKey = Registry.CurrentUser;

                try
                {
                    localKey = localKey.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\" + officeApplication, false);
                    if (localKey != null)
                    {
                        // A missing Path value makes ToString throw. The catch logs it, and the
                        // path stays empty.
                        path = localKey.GetValue("Path").ToString();
                    }
                }
                catch (Exception ex)
                {
                    MessageClass.m_objLogFile.LogError(CLASS_NAME, "GetOfficeComponentPath", ex);
                }

                // The current user's key is closed here, before the variable is reused for the
                // local machine lookup, whose key the Close call below releases.
                if (localKey != null)
                    localKey.Close();
                localKey = Registry.LocalMachine;

                if (string.IsNullOrEmpty(path))
                {
                    try
                    {
                        localKey = localKey.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\" + officeApplication, false);
                        if (localKey != null)
                        {
                            path = localKey.GetValue("Path").ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageClass.m_objLogFile.LogError(CLASS_NAME, "GetOfficeComponentPath", ex);
                    }
                }

                // Close the registry key
                if (localKey != null)
                    localKey.Close();
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "GetOfficeComponentPath", ex);
                return OfficeComponent.NONE;
            }
            // The version is read from the last folder of the path. For example, "C:\Program
            // Files\Microsoft Office\Office12\" loses its trailing backslash, gives the folder
            // "Office12", then "12", and 12 counts as 2007 or above.
            if (!string.IsNullOrEmpty(path))
            {
                string officeVersionNo = string.Empty;
                int inOfficeVersion = 0;
                path = path.TrimEnd('\\');
                if (path.LastIndexOf('\\') != -1)
                {
                    officeVersionNo = path.Substring(path.LastIndexOf('\\'));
                    officeVersionNo = officeVersionNo.Trim('\\');

                    // A folder named just "Office" counts as version 11, which is up to 2003.
                    if (officeVersionNo.ToUpper() == "OFFICE")
                        officeVersionNo = "11";

                    try
                    {
                        // A folder name shorter than two characters leaves the version at 0. Last
                        // two characters that are not digits make Convert throw, and that is
                        // logged with the version left at 0. In both cases the result is the
                        // up-to-2003 value.
                        if (officeVersionNo.Length >= 2)
                        {
                            officeVersionNo = officeVersionNo.Substring(officeVersionNo.Length - 2);
                            inOfficeVersion = Convert.ToInt32(officeVersionNo);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageClass.m_objLogFile.LogError(CLASS_NAME, "GetOfficeComponentPath", ex);
                    }

                    // The version number 12 is the dividing line. The returned value names the
                    // same application as the input.
                    switch (p_officeComponent)
                    {
                        case OfficeComponent.WORD2003ORBELOW:
                            if (inOfficeVersion >= 12)
                            {
                                return OfficeComponent.WORD2007ORABOVE;
                            }
                            else
                            {
                                return OfficeComponent.WORD2003ORBELOW;
                            }

                        case OfficeComponent.EXCEL2003ORBELOW:
                            if (inOfficeVersion >= 12)
                            {
                                return OfficeComponent.EXCEL2007ORABOVE;
                            }
                            else
                            {
                                return OfficeComponent.EXCEL2003ORBELOW;
                            }

                        case OfficeComponent.PPT2003ORBELOW:
                            if (inOfficeVersion >= 12)
                            {
                                return OfficeComponent.PPT2007ORABOVE;
                            }
                            else
                            {
                                return OfficeComponent.PPT2003ORBELOW;
                            }
                    }
                }
            }
            return OfficeComponent.NONE;
        }



        /// <summary>
        /// This will handle the Navigation of the webbrowser
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void webBrowser_AttachmentPreview_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            try
            {
                // Navigation to the browser's own "navigation cancelled" and DNS error pages is
                // cancelled, so those pages are never loaded in the preview.
                string EventArgsUrl = e.Url.ToString();
                if (EventArgsUrl.StartsWith("res://ieframe.dll/navcancl.htm")
                    || EventArgsUrl.StartsWith("res://ieframe.dll/dnserror"))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "webBrowser_AttachmentPreview_Navigating", ex);
            }
        }


        /// <summary>
        /// This will dispose the members .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AttachmentPreview_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Releases the preview controls when the window closes. Dispose calls
                // DisposeMembers again, and the nulled fields make that second call do nothing.
                DisposeMembers();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// This will show the previey of the attachment.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AttachmentPreview_Shown(object sender, EventArgs e)
        {
            string fileExtension = null;

            try
            {
                // The picture file is written before either path, since both may load it from
                // disk.
                if (isObjectPreview)
                {
                    CreateNOpreviewAvailable();
                    previewByObject();
                }

                else
                {
                    try
                    {
                        CreateNOpreviewAvailable();

                        // With no bytes, only the stretched no-preview picture is shown, and no
                        // preview control is built.
                        if (m_objAttachmentByteArray == null)
                        {
                            pnlBack.Controls.Clear();
                            pnlBack.BackgroundImage = Image.FromFile(MessageClass.str_Image_NoPreviewAvailableFilePath);
                            pnlBack.BackColor = Color.White;
                            pnlBack.BackgroundImageLayout = ImageLayout.Stretch;
                            pnlBack.Visible = true;
                            return;
                        }

                        // The name is cleaned before the extension is taken from it, so the
                        // extension check sees the same name a saved file would have.
                        m_strAttchmentName = RemoveInvalidCharsFromFileName(m_strAttchmentName);

                        //try to get extension to check compatibility
                        if (m_strAttchmentName.Contains("."))
                        {
                            fileExtension = m_strAttchmentName.Substring(m_strAttchmentName.LastIndexOf('.'));
                        }
                        else
                        {
                            fileExtension = m_strAttchmentName;
                        }

                        // Unsupported extensions get the no-preview picture and stop here.
                        // Supported ones go on to the control chosen by the preview mode.
                        if ( !MailControl.m_objSupportedExtention.Contains(fileExtension.ToUpper()))
                        {
                            pnlBack.Controls.Clear();
                            pnlBack.BackgroundImage = Image.FromFile(MessageClass.str_Image_NoPreviewAvailableFilePath);
                            pnlBack.BackColor = Color.White;
                            pnlBack.BackgroundImageLayout = ImageLayout.Stretch;
                            pnlBack.Visible = true;
                            return;
                        }

                    }
                    catch (Exception ex)
                    {
                        // A failure here is logged, and execution continues to the mode check with
                        // the extension possibly still null.
                        MessageClass.m_objLogFile.LogError(CLASS_NAME, "AttachmentPreview_Load", ex);
                    }

                    // Only the ActivexControl mode builds a preview. In every other mode the panel
                    // is left as it was after the checks above.
                    if (m_prevAttachInControl != MailControl.PreviewAttachmentInControl.Text
                        && m_prevAttachInControl == MailControl.PreviewAttachmentInControl.ActivexControl)
                    {
                        // The comparison ignores case, so ".PDF" also selects the PDF control.
                        if (fileExtension.ToLower().Equals(".pdf"))
                        {
                            try
                            {
                                // The panel is emptied first. The PDF control is created once and
                                // kept in a field, so a later PDF preview reuses the same
                                // instance.
                                pnlBack.Controls.Clear();
                                if (m_objPdfPreviewControl == null)
                                {
                                    m_objPdfPreviewControl = new MailExaminer.UserControls.SysPDFPreview();
                                    this.pnlBack.Controls.Add(m_objPdfPreviewControl);
                                    m_objPdfPreviewControl.Visible = true;
                                }
                                m_objPdfPreviewControl.Visible = true;
                                m_objPdfPreviewControl.Dock = DockStyle.Fill;
                                m_objPdfPreviewControl.FullPath = m_AttachmentPath;
                                m_objPdfPreviewControl.PreviewFolderPath = MailControl.m_strPreViewFolderPath;
                                // The path, the preview folder and the bytes are handed over
                                // together, and the control decides which of them it uses.
                                m_objPdfPreviewControl.FileByteArray = m_objAttachmentByteArray;
                            }
                            catch (Exception ex)
                            {
                                MessageClass.m_objLogFile.LogError(CLASS_NAME, "AttachmentPreview_Load", ex);
                            }
                        }
                        else
                        {
                            // If any old preview is available for dispose.
                            if (m_objPdfPreviewControl != null)
                            {
                                // The PDF control is only hidden here. It stays in its field for
                                // reuse and for DisposeMembers.
                                m_objPdfPreviewControl.Visible = false;
                            }
                            if (m_PreviewHandler != null)
                            {
                                if (this.Controls.Contains(m_PreviewHandler))
                                {
                                    this.Controls.Remove(m_PreviewHandler);
                                }
                                m_PreviewHandler.Dispose();
                                m_PreviewHandler = null;
                            }
                            // This method is used to preview document files.
                            m_PreviewHandler = new PreviewHandlers.MainPreviewControl();
                            pnlBack.Controls.Add(m_PreviewHandler);
                            m_PreviewHandler.Visible = true;
                            m_PreviewHandler.Dock = DockStyle.Fill;
                            m_PreviewHandler.ResetText();
                            // A false result hides the control, which leaves the empty panel
                            // visible.
                            if (!m_PreviewHandler.Preview_File(m_AttachmentPath))
                            {
                                if (m_PreviewHandler != null)
                                {
                                    m_PreviewHandler.Visible = false;
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "AttachmentPreview_Load", ex);
            }
            finally
            {
                // This runs on every exit path, including the early returns, so the shared flag
                // that showProcess cleared is always restored.
                MessageClass.obj_isCopyDone = true;
            }
        }

        /// <summary>
        /// Object preview follows the same steps as the document branch in Shown, but hands over
        /// the item object instead of a file path.
        /// </summary>
        private void previewByObject()
        {
            PreviewHandlers.Interfaces.PreviewParam previewParam = null;
            try
            {
                previewParam = new PreviewHandlers.Interfaces.PreviewParam();
                // The parameter carries the item to the preview control, and the extension is set
                // on it below.
                previewParam.m_Preview_object = m_previewObject;

                // If any old preview is available for dispose.
                if (m_objPdfPreviewControl != null)
                {
                    // The PDF control is hidden, not disposed, so it can be shown again on a later
                    // PDF preview.
                    m_objPdfPreviewControl.Visible = false;
                }
                if (m_PreviewHandler != null)
                {
                    if (this.Controls.Contains(m_PreviewHandler))
                    {
                        this.Controls.Remove(m_PreviewHandler);
                    }
                    m_PreviewHandler.Dispose();
                    m_PreviewHandler = null;
                }
                // This method is used to preview document files.
                m_PreviewHandler = new PreviewHandlers.MainPreviewControl();
                // Docking the control to fill the panel gives it the whole client area of the
                // form.
                pnlBack.Controls.Add(m_PreviewHandler);
                m_PreviewHandler.Visible = true;
                m_PreviewHandler.Dock = DockStyle.Fill;
                m_PreviewHandler.ResetText();
                // .eml support only from object preview.
                previewParam.m_preview_extension = ".eml";
                // A false result hides the control. Any exception is logged, and the form stays
                // open.
                if (!m_PreviewHandler.Preview_Object(previewParam))
                {
                    if (m_PreviewHandler != null)
                    {
                        m_PreviewHandler.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged under this method's name, and the form stays open with
                // whatever the panel already held.
                MessageClass.m_objLogFile.LogError(CLASS_NAME, " ==> previewByObject ", ex);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be
        ///         disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only when called from Dispose(), not from the
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            try
            {
                // Failures while releasing the preview controls or the picture are swallowed, so
                // base.Dispose always runs.
                DisposeMembers();
                // The no-preview picture that the Shown handler loads from its file is released
                // with the form, which also frees the file.
                if (disposing && pnlBack.BackgroundImage != null)
                {
                    pnlBack.BackgroundImage.Dispose();
                }
            }
            catch (Exception)
            { }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlBack = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlBack
            // 
            this.pnlBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBack.Location = new System.Drawing.Point(0, 0);
            this.pnlBack.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Size = new System.Drawing.Size(794, 572);
            this.pnlBack.TabIndex = 1;
            // 
            // AttachmentPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(794, 572);
            this.Controls.Add(this.pnlBack);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = AttachmentPreview.CLASS_NAME;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Attachment Preview";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AttachmentPreview_FormClosing);
            this.Load += new System.EventHandler(this.AttachmentPreview_Load);
            this.Shown += new System.EventHandler(this.AttachmentPreview_Shown);
            this.ResumeLayout(false);

        }

        #endregion
        #region Components

        /// <summary>
        /// Container for designer-created components. Dispose releases it when it is not null.
        /// </summary>
        System.ComponentModel.IContainer components;

        #endregion
        /// <summary>
        /// The panel that hosts every preview: the no-preview picture as its background, the PDF
        /// control or the generic preview control.
        /// </summary>
        private Panel pnlBack;
    }
}

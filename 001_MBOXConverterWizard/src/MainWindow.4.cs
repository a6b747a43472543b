/*
 * Classifies an MBOX source as contacts, calendar, notes or tasks by setting the caller's ref
 * flags. If the path is a directory, the first top-level "*mbox" file inside it is used instead.
 * With no first-mail path supplied, the first message segment is copied (minus its first line)
 * into a temporary file, skipping segments that end in a brace-and-underscores block. The first
 * 5000 bytes of the chosen file are scanned for "X-LibTest" and MIME header markers. The folder
 * name's suffix then overrides the calendar and contacts flags.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Net.NetworkInformation;

namespace MBOXConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        #region Utility Functions

        /// <summary>
        /// The flags are ref and are only ever set or cleared here, never reset up front, so any
        /// value the caller passes in survives unless a header or name rule below changes it.
        /// strFolderPath is by value, so the replacements below stay local.
        /// </summary>
        public void CheckFileRawLevel(string strFolderPath, string fileName, ref bool blContactsFolder, ref bool blCalendarFolder, ref bool blNotesFolder, ref bool blTaskFolder, string strFirstMailPath)
        {
            // Stays the bare prefix unless replaced below by the temp-file path, the caller's
            // first-mail path or the in-directory mbox file.
            string strAppDataPath = c861e797c6564d47ecc8fbff8c50a4f42;
            bool blSetMboxInDir = false;

            try
            {
                // GetAttributes throws for a missing path; the empty catch then leaves fileName
                // unchanged and blSetMboxInDir false.
                FileAttributes attr = System.IO.File.GetAttributes(fileName);
                if (attr.ToString().IndexOf("System.IO.FileAttributes") != -1 || attr == FileAttributes.Directory)
                {

                    // Only the top level is searched and the first match is taken; a directory
                    // with no match keeps the directory path itself.
                    string[] allMbox = Directory.GetFiles(@fileName, "*mbox", SearchOption.TopDirectoryOnly);
                    if (allMbox.Length > 0)
                    {
                        fileName = @allMbox[0];
                        blSetMboxInDir = true;

                    }
                }
            }
            catch
            {
            }

            System.IO.FileStream fileStreamB = null;

            if (strFirstMailPath.Length == 0)
            {
                try
                {
                    string modifiedPath = "";
                    int end = 0, start = 0, lastStart = 0;
                    strAppDataPath = c861e797c6564d47ecc8fbff8c50a4f42;
                    // Appended directly to the prefix, so the prefix must already end in a
                    // separator for the file to land inside that directory.
                    strAppDataPath += "modifiedTempMbox.mbox";

                    // An old temp file is removed first, so if no segment is written below, the
                    // later read of this path fails and is swallowed, leaving the header flags
                    // untouched.
                    if (System.IO.File.Exists(strAppDataPath))
                        System.IO.File.Delete(strAppDataPath);

                    fileStreamB = new FileStream(@fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, true);
                    byte[] buffer = new byte[4096];
                    int bytesRead = 0;
                    while ((bytesRead = fileStreamB.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        // Only on the first chunk: scanning stops when every listed leading byte
                        // differs from its expected value.
                        if (start == 0 && buffer[0] != 0x01 && buffer[1] != 0x01 && buffer[2] != 0x01 && buffer[3] != 0x30 && buffer[0] != 'F' && buffer[1] != 'r' && buffer[2] != 'o' && buffer[3] != 'm' && buffer[4] != ' ' && buffer[5] != '<' && buffer[6] != '>')
                        {
                            break;
                        }
                        bool searchFlag = false;
                        try
                        {
                            for (int i = 0; i < bytesRead; i++)
                            {
                                // i != 0 skips a marker at the very start of the buffer, which is
                                // how a continued scan passes over the boundary it resumed at. If
                                // a comparison runs past the 4096-byte buffer, the exception is
                                // caught below and the chunk counts as having no marker.
                                if (i != 0 && ((buffer[i] == 0x01 && buffer[i + 1] == 0x01 && buffer[i + 2] == 0x01 && buffer[i + 3] == 0x30) || (buffer[i] == 'F' && buffer[i + 1] == 'r' && buffer[i + 2] == 'o' && buffer[i + 3] == 'm' && buffer[i + 4] == ' ' && buffer[i + 5] == '<' && buffer[i + 6] == '>')))
                                {
                                    end = start + i;
                                    searchFlag = true;
                                    break;
                                }

                            }
                            // A short read means end of file, so the whole remaining tail becomes
                            // the segment; e.g. start 8192 and 1000 bytes read gives end 9192.
                            if (!searchFlag && bytesRead != 4096)
                            {
                                searchFlag = true;
                                end = start + bytesRead;
                            }
                        }
                        catch
                        {
                            searchFlag = false;
                        }
                        if (searchFlag)
                        {
                            if (end > 0)
                            {
                                try
                                {
                                    // Re-reads the segment from lastStart to end as one block;
                                    // afterwards the stream position is at end, which the continue
                                    // below relies on.
                                    byte[] searchBuffer = new byte[end - lastStart];
                                    long seek = fileStreamB.Seek(lastStart, System.IO.SeekOrigin.Begin);
                                    int searchBufferLen = fileStreamB.Read(searchBuffer, 0, (end - lastStart));
                                    bool checkForClosingBracket = false;
                                    int startingPoint = 0;
                                    // The segment's first line (its separator line) is skipped:
                                    // startingPoint is the byte after the first '\n'. A segment
                                    // without a newline is neither checked nor written.
                                    for (int counter = 0; counter < searchBuffer.Length; counter++)
                                    {
                                        if (searchBuffer[counter] == '\n')
                                        {
                                            startingPoint = counter;
                                            startingPoint++;
                                            checkForClosingBracket = true;
                                            break;
                                        }
                                    }
                                    bool blCheckForIDFlag = false;
                                    try
                                    {
                                        if (checkForClosingBracket == true)
                                            for (int counter = 0; counter < searchBuffer.Length; counter++)
                                            {
                                                // Looks for "}\n" followed by eleven underscores
                                                // anywhere in the segment; the bound check keeps all
                                                // thirteen bytes inside the buffer.
                                                if (counter + 12 < searchBuffer.Length && searchBuffer[counter] == '}' && searchBuffer[counter + 1] == '\n' && searchBuffer[counter + 2] == '_' && searchBuffer[counter + 3] == '_' && searchBuffer[counter + 4] == '_' && searchBuffer[counter + 5] == '_' && searchBuffer[counter + 6] == '_' && searchBuffer[counter + 7] == '_' && searchBuffer[counter + 8] == '_' && searchBuffer[counter + 9] == '_' && searchBuffer[counter + 10] == '_' && searchBuffer[counter + 11] == '_' && searchBuffer[counter + 12] == '_')
                                                {
                                                    // Skips this segment: the next Read continues from
                                                    // end, and because start is now non-zero, the
                                                    // first-chunk check at the loop top no longer
                                                    // applies.
                                                    start = end;
                                                    checkForClosingBracket = false;
                                                    lastStart = end;
                                                    blCheckForIDFlag = true;
                                                    break;
                                                }
                                            }

                                    }
                                    catch
                                    {
                                    }

                                    if (blCheckForIDFlag)
                                    {
                                        // Bypasses start += bytesRead, since start was already
                                        // moved to the segment boundary.
                                        continue;
                                    }
                                    if (checkForClosingBracket == true)
                                    {
                                    
                                            // Writes from after the first line up to end; e.g.
                                            // lastStart 0, end 500 and a newline at byte 30 give
                                            // startingPoint 31 and 469 bytes written.
                                            modifiedPath = System.Text.Encoding.UTF8.GetString(searchBuffer, startingPoint, (end - lastStart - startingPoint));
                                        System.IO.File.WriteAllBytes(strAppDataPath, System.Text.Encoding.UTF8.GetBytes(modifiedPath));
                                       
                                    }
                                }
                                catch
                                {
                                }
                            }

                            // Only the first segment without the underscores block is used; the
                            // loop ends here whether or not anything was written.
                            break;
                        }

                        start += bytesRead;
                    }
                }
                catch (System.Exception)
                {
                }

                try
                {
                    if (fileStreamB != null)
                        fileStreamB.Close();
                }
                catch
                {
                }
            }
            else
            {
                // A caller-supplied path replaces the temp-file extraction entirely.
                strAppDataPath = strFirstMailPath;
            }
            if (blSetMboxInDir == true)
            {
                // An mbox file found inside a directory wins over both the temp file and the
                // first-mail path.
                strAppDataPath = fileName;
            }
            try
            {
                byte[] byteData = null;
                FileStream oFileStream = new FileStream(strAppDataPath, FileMode.Open, FileAccess.Read);
                BinaryReader oBinaryReader = new BinaryReader(oFileStream);
                // Only the head of the file is inspected; e.g. a 12000-byte file is read as 5000
                // bytes.
                long iBytes = new System.IO.FileInfo(strAppDataPath).Length;
                if (iBytes > 5000)
                    iBytes = 5000;
                byteData = oBinaryReader.ReadBytes((int)iBytes);
                string szData = string.Empty;

                try
                {
                    szData = System.Text.Encoding.UTF8.GetString(byteData);

                    // Checks run in order and the first match wins. The IpmContact test already
                    // matches IpmContact.LDAP, and the IpmActivity.Resent and Minicard branch is
                    // reached only when no IpmAppointment header is present.
                    if (szData.IndexOf("X-Unrecognized-MIME-Message", 0, StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        blNotesFolder = true;
                    }
                    else if (szData.IndexOf("X-LibTest: IpmContact", 0, StringComparison.OrdinalIgnoreCase) != -1 || szData.IndexOf("X-LibTest: IpmContact.LDAP", 0, StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        blContactsFolder = true;
                    }
                    else if (szData.IndexOf("X-LibTest: IpmAppointment", 0, StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        // An appointment file that also carries IpmActivity or IpmTask.Minicard is
                        // treated as tasks rather than calendar.
                        if (szData.IndexOf("X-LibTest: IpmActivity", 0, StringComparison.OrdinalIgnoreCase) != -1 || szData.IndexOf("X-LibTest: IpmTask.Minicard", 0, StringComparison.OrdinalIgnoreCase) != -1)
                            blTaskFolder = true;
                        else
                            blCalendarFolder = true;
                    }
                    else if (szData.IndexOf("X-LibTest: IpmActivity.Resent", 0, StringComparison.OrdinalIgnoreCase) != -1 || szData.IndexOf("X-LibTest: IpmActivity.Minicard", 0, StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        blNotesFolder = true;
                    }


                }
                catch
                {

                }
                // Skipped if reading throws, because the outer catch handles it and the streams
                // are not closed there.
                oBinaryReader.Close();
                oFileStream.Close();
            }
            catch
            {
            }

            try
            {
                // Removes these data-folder segments so the last remaining path segment names the
                // real folder.
                strFolderPath = strFolderPath.Replace(@"All Account Data\", "");
                strFolderPath = strFolderPath.Replace(@"Deleted Items Data\", "");
                strFolderPath = strFolderPath.Replace(@"Sent Items Data\", "");
                strFolderPath = strFolderPath.Replace(@"Inbox Data\", "");
                strFolderPath = strFolderPath.Replace(@"Outbox Data\", "");
                string modifiedString = "";

                // Takes the last path segment. With a trailing backslash, e.g. "C:\a\Inbox.mbox\",
                // the first substring is empty and the segment before it, "Inbox.mbox", is used.
                int pos = strFolderPath.LastIndexOf('\\');
                if (pos != -1)
                {
                    modifiedString = strFolderPath.Substring(pos + 1);
                    if (modifiedString.Length == 0)
                    {
                        modifiedString = strFolderPath.Substring(0, pos);
                        pos = modifiedString.LastIndexOf('\\');
                        if (pos != -1)
                        {
                            modifiedString = modifiedString.Substring(pos + 1);
                        }
                    }
                }
                else
                {
                    modifiedString = strFolderPath;
                }

                //Checking contacts/calendars inside some other default folder due to wrong parsing, no content inbox
                string strTempmodifiedString = modifiedString;
                // Name rules run after the header scan and override it. Mail-folder names clear
                // contacts and calendar, while calendar and contacts names set their flag. Notes
                // and task flags are never touched here.
                if (strTempmodifiedString.ToLower().EndsWith(@".sent"))
                {
                    blContactsFolder = false;
                    blCalendarFolder = false;
                }
                else if (strTempmodifiedString.ToLower().EndsWith(@".trash"))
                {
                    blContactsFolder = false;
                    blCalendarFolder = false;
                }
                else if (strTempmodifiedString.ToLower().EndsWith("sent.mbox"))
                {
                    blContactsFolder = false;
                    blCalendarFolder = false;
                }
                else if (strTempmodifiedString.ToLower().EndsWith("trash.mbox"))
                {
                    blContactsFolder = false;
                    blCalendarFolder = false;
                }
                else if (strTempmodifiedString.ToLower().EndsWith("inbox.mbox"))
                {
                    blContactsFolder = false;
                    blCalendarFolder = false;
                }
                else if (strTempmodifiedString.ToLower().EndsWith("outbox.mbox") || strTempmodifiedString.ToLower().EndsWith("UNREADABLE_SUFFIX_1"))
                {
                    blContactsFolder = false;
                    blCalendarFolder = false;
                }
                else if (strTempmodifiedString.ToLower().EndsWith("deleted.mbox"))
                {
                    blContactsFolder = false;
                    blCalendarFolder = false;
                }
                else if (strTempmodifiedString.ToLower().EndsWith(".calendar") || strTempmodifiedString.ToLower().EndsWith("calendar.mbox") || strTempmodifiedString.ToLower().EndsWith("UNREADABLE_SUFFIX_2"))
                {
                    blCalendarFolder = true;
                }
                else if (strTempmodifiedString.ToLower().EndsWith("contacts.mbox") || strTempmodifiedString.ToLower().EndsWith(".contacts") || strTempmodifiedString.ToLower().EndsWith(".irish"))
                {
                    blContactsFolder = true;
                }

            }
            catch
            {
            }
        }

        #endregion
    }
}

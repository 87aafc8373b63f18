/*
 * Turns an XML request string into a standard Windows file or folder dialog and returns the user's
 * answer as an XML string. Run reads the owner window handle from the root element and the dialog
 * type from the next element. It then hands the reader, still on that element, to
 * DisplayFileDialog for fileopen and filesave, or to BrowseForFolder for project and dir.
 * DisplayFileDialog reads some settings there, advances once more and reads the rest from the
 * following element, turning a numeric flag word into dialog properties. Both builders reply with
 * a SendCommand element whose command attribute is OK or cancel, with the chosen path added on OK.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ALLATIA.WinUtil;

namespace BraleVio {
public class BrowseChooser {
	private  BrowseChooser() {
	}
	/// <summary>
	/// Each set bit switches on the dialog property it is tested against, and clear bits leave the
	/// dialog defaults; bit 0x4 is tested after bit 0x1, so flags 0x5 end with ShowReadOnly false
	/// while ReadOnlyChecked stays true.
	/// </summary>
	private static void ConvertMFCFlagToDotNET(OpenFileDialog fileDialog, long flags)
	{
   		if ((flags & 0x00000001) != 0)
    		{	
    			fileDialog.ShowReadOnly = true;
    			fileDialog.ReadOnlyChecked = true;
    		}
    		if ((flags & 0x00000004) != 0)
    		{
      			  	fileDialog.ShowReadOnly = false;
    		}
    		if ((flags & 0x00000008) != 0)
    		{
        			fileDialog.RestoreDirectory = true;
    		}
    		if ((flags & 0x00000010) != 0)
    		{
			        fileDialog.ShowHelp = true;
    		}
    		if ((flags & 0x00000200) != 0)
    		{
        			fileDialog.Multiselect = true;
    		}
    		if ((flags & 0x00000800) != 0)
    		{
        			fileDialog.CheckPathExists = true;
    		}
    		if ((flags & 0x00001000) != 0)
    		{
        			fileDialog.CheckFileExists = true;
    		}
	}
	/// <summary>
	/// The same bit-by-bit mapping for save dialogs, where every matched bit sets its property to
	/// true.
	/// </summary>
	private static void ConvertMFCFlagToDotNET(SaveFileDialog fileDialog, long flags)
	{
   		if ((flags & 0x00000002) != 0)
    		{
        			fileDialog.OverwritePrompt = true;
    		}
    		if ((flags & 0x00000008) != 0)
    		{
			        fileDialog.RestoreDirectory = true;
    		}
    		if ((flags & 0x00000010) != 0)
    		{
        			fileDialog.ShowHelp = true;
    		}
    		if ((flags & 0x00000800) != 0)
    		{
        			fileDialog.CheckPathExists = true;
    		}
    		if ((flags & 0x00001000) != 0)
    		{
        			fileDialog.CheckFileExists = true;
    		}
    		if ((flags & 0x00002000) != 0)
    		{
        			fileDialog.CreatePrompt = true;
    		}
	}
	private static String DisplayFileDialog(XmlReader xmlReader, int handle, FileDialog fileDialog)
	{
    		// These attributes come from the element Run left the reader on; after the Read below,
    		// the remaining ones come from the next element.
    		string choose_dir = xmlReader["choose_dir"];
    		string start_dir = xmlReader["start_dir"];
    		string old_cwd_dir = xmlReader["old_cwd_dir"];
    		fileDialog.Title = xmlReader["title"];
    		xmlReader.Read();
    		string customFilter = xmlReader["CustomFilter"];
    		fileDialog.DefaultExt = xmlReader["DefExt"];
    		string Error = xmlReader["Error"];
    		// Convert.ToInt64 and Convert.ToInt32 turn a missing attribute into 0, so an absent
    		// Flags sets no options and an absent FilterIndex gives 0.
    		long flags =Convert.ToInt64(xmlReader["Flags"]);
    		// The branch is chosen by the runtime type name, so any dialog that is not exactly
    		// OpenFileDialog is cast to SaveFileDialog.
    		if (fileDialog.GetType().ToString().Equals("System.Windows.Forms.OpenFileDialog"))
    		{
        			ConvertMFCFlagToDotNET((OpenFileDialog)fileDialog, flags);
    		}
    		else
    		{
        			ConvertMFCFlagToDotNET((SaveFileDialog)fileDialog, flags);
    		}

    		fileDialog.FileName = xmlReader["FileName"];
    		fileDialog.Filter = xmlReader["Filter"];
    		fileDialog.FilterIndex = Convert.ToInt32(xmlReader["FilterIndex"]);
    		fileDialog.InitialDirectory = xmlReader["InitialDir"];
    		// Forward slashes in the start directory become backslashes, so C:/data becomes
    		// C:\data.
    		fileDialog.InitialDirectory = fileDialog.InitialDirectory.Replace('/', '\\');
    		fileDialog.AddExtension = true;
    		// The integer handle is wrapped and passed as the dialog's owner window.
    		DialogResult result = fileDialog.ShowDialog(new HWNDWrap(new IntPtr(handle)));
    		StringBuilder xmlSB = new StringBuilder();
    		XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
    		xmlWriterSettings.OmitXmlDeclaration = true;
    		// The reply is built in a StringBuilder with no XML declaration; on OK it nests
    		// FileData, with the chosen FileName and FilterIndex, inside BrowseFor.
    		XmlWriter xmlWriter = XmlWriter.Create(xmlSB, xmlWriterSettings);
    		xmlWriter.WriteStartDocument();
    		xmlWriter.WriteStartElement("SendCommand");
    		// Cancel is detected from the dialog result, so a preset FileName is not reported
    		// as OK when the user cancels.
    		if (result != DialogResult.OK)
    		{
        			xmlWriter.WriteAttributeString("command", "cancel");
    		}
    		else
    		{
        			xmlWriter.WriteAttributeString("command", "OK");
        			xmlWriter.WriteStartElement("BrowseFor");
        			xmlWriter.WriteStartElement("FileData");
        			xmlWriter.WriteAttributeString("FileName", fileDialog.FileName);
        			xmlWriter.WriteAttributeString("FilterIndex", fileDialog.FilterIndex.ToString());
        			xmlWriter.WriteEndElement();
	        		xmlWriter.WriteEndElement();
    		}
 
    		xmlWriter.WriteEndElement();
    		xmlWriter.WriteEndDocument();
    		xmlWriter.Flush();
    		return xmlSB.ToString();
	}
	/// <summary>
	/// project opens this dialog without a New Folder button and dir opens it with one; it expects
	/// a start_dir attribute, whose forward slashes become backslashes before it is used as the
	/// selected path.
	/// </summary>
	private static String BrowseForFolder(XmlReader xmlReader, int handle, bool bShowNewFolderButton)
	{
    		{
        			FolderBrowserDialog folderDialog = new FolderBrowserDialog();
        			folderDialog.ShowNewFolderButton = bShowNewFolderButton;
        			string startDir = xmlReader["start_dir"];
        			folderDialog.SelectedPath = startDir.Replace('/', '\\');
        			folderDialog.Description = xmlReader["title"];
        			DialogResult result = folderDialog.ShowDialog(new HWNDWrap(new IntPtr(handle)));
      				StringBuilder xmlSB = new StringBuilder();
        			XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
        			xmlWriterSettings.OmitXmlDeclaration = true;
        			XmlWriter xmlWriter = XmlWriter.Create(xmlSB, xmlWriterSettings);
        			xmlWriter.WriteStartDocument();
        			xmlWriter.WriteStartElement("SendCommand");
        			if (result != DialogResult.OK)
        			{
            				xmlWriter.WriteAttributeString("command", "cancel");
        			}
        			else
        			{
            				// On OK the chosen folder is returned in the choose_dir attribute of
            				// BrowseFor.
            				xmlWriter.WriteAttributeString("command", "OK");
            				xmlWriter.WriteStartElement("BrowseFor");
            				xmlWriter.WriteAttributeString("choose_dir", folderDialog.SelectedPath);
            				xmlWriter.WriteEndElement();
        			}

        			xmlWriter.WriteEndElement();
        			xmlWriter.WriteEndDocument();
        			xmlWriter.Flush();
        			return xmlSB.ToString();
    		}
	}
	/// <summary>
	/// With whitespace ignored, the first Read lands on the root element that carries handle and
	/// install, and the second lands on the element that carries type and the dialog settings.
	/// </summary>
	public static String Run(String XMLArgs)
	{
    		StringReader stringReader = new StringReader(XMLArgs);
    		XmlReaderSettings xmlReadereSettings = new XmlReaderSettings();
    		xmlReadereSettings.IgnoreWhitespace = true;
    		XmlReader xmlReader = XmlReader.Create(stringReader, xmlReadereSettings);
    		xmlReader.Read();
    		int handle = Convert.ToInt32(xmlReader["handle"]);
    		string install = xmlReader["install"];
    		xmlReader.Read();
    		string type = xmlReader["type"];
    		if (type.Equals("fileopen"))
    		{
		        	return DisplayFileDialog(xmlReader, handle, new OpenFileDialog());
    		}
    		else if (type.Equals("filesave"))
    		{
        			return DisplayFileDialog(xmlReader, handle, new SaveFileDialog());
    		}
    		else if (type.Equals("project"))
    		{
        			return BrowseForFolder(xmlReader, handle, false);
    		}
    		else if (type.Equals("dir"))
    		{
        			return BrowseForFolder(xmlReader, handle, true);
    		}
    		// An unrecognised type returns an empty string instead of a SendCommand reply.
    		return "";
	}
}
}

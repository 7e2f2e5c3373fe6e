/*
 * Holds a license server proxy, a native LicenseUpdate pointer, a license file struct and an alert
 * window handle; the constructor nulls all four, and Initialize later sets three.
 */
using AutoUpdate.WebSvcLicSvr;

using System.Xml.XPath; 



internal class LicenseUpdateCallBacks
{
	unsafe GSI.LicenseUpdate* pinfo_;	

	AutoUpdate.WebSvcLicSvr.LicSvr oLicSvr_;
	AutoUpdate.WebSvcLicSvr.LicenseFileStruct pLicFile_;
	unsafe HWND__ * hWndAlert_;		


	unsafe public LicenseUpdateCallBacks()
	{


			   pinfo_ = null;
              oLicSvr_=null;
			   pLicFile_ = null;
			hWndAlert_ = null;

	} //eof constructor

	/// <summary>
	/// Stores the arguments unchecked, so null inputs stay null; pLicFile_ keeps its null.
	/// </summary>
	unsafe public void Initialize( AutoUpdate.WebSvcLicSvr.LicSvr oLicSvr, GSI.LicenseUpdate* pinfo, HWND__ * hWndAlert)
	{

			 oLicSvr_ = oLicSvr;
              pinfo_ = pinfo;
		hWndAlert_ = hWndAlert;

				
	} //eof initialize
	

	

	


} //eof class LicenseUpdateCallBacks

/*
 * Holds version, build and serial strings, a web service proxy, a native VersionInfo pointer and
 * an alert window handle; the constructor nulls the proxy, pointer and handle.
 */
using AutoUpdate.WebSvcAutoUpdate;

using System.Xml.XPath; 



internal class LatestVersionCallBacks
{
	string sCurrentVersion_,sCurrentBuild_;
	string sInstalledVersionBuild_;
	string sLastSerialNum_;
		
	AutoUpdate.WebSvcAutoUpdate.GeoStudio oUpdate_ ;
	

	unsafe GSI.VersionInfo * pinfo_;	
		


	unsafe HWND__ * hWndAlert_;		//intptr_t=HWND

	unsafe public LatestVersionCallBacks()
	{

		     oUpdate_=null;
			   pinfo_ = null;

				 hWndAlert_ = null;

	} //eof constructor


} //eof class LatestVersionCallBacks

/*
 * Holds version, build and serial strings, a web service proxy, a native OnlineNews pointer and an
 * alert window handle; the constructor nulls the last three.
 */
using AutoUpdate.WebSvcAutoUpdate;

using System.Xml.XPath; 



internal class OnlineNewsCallBacks
{
		string sCurrentVersion_,sCurrentBuild_;
	string sLastSerialNum_;
		
	AutoUpdate.WebSvcAutoUpdate.GeoStudio oUpdate_ ;
	

	unsafe GSI.OnlineNews * pinfo_;	

		

	unsafe HWND__ * hWndAlert_;		//intptr_t=HWND

	unsafe public OnlineNewsCallBacks()
	{

		     oUpdate_=null;
			   pinfo_ = null;

				 hWndAlert_ = null;

	} //eof constructor


} //eof class OnlineNewsCallBacks

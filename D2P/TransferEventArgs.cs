/*
 * Event data carrying only a transfer's unique ID string, set once in the constructor and exposed
 * read-only as TransferID.
 */
namespace D2P
{
	using System;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using System.Resources;
	using System.ComponentModel.Design;
	using System.ComponentModel.Design.Serialization;

	using CommonGUI;

	public sealed class TransferEventArgs : EventArgs
	{
		string uniqueID;

		public string TransferID
		{
			get {return this.uniqueID;}
		}
		public TransferEventArgs(string uniqueID) 
		{ 
			this.uniqueID = uniqueID;
	
		}
	}

}

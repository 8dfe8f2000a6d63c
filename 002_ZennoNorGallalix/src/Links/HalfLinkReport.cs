using System;
using ZennoNor.Utilities;
using System.Xml;
namespace ZennoNor.Gallalix.Links
{
	/// <summary>
	/// The HalfLinkReport is a singleton class that handles half link data
	/// from PLM.
	/// </summary>
	public sealed class HalfLinkReport
	{
		#region Member Variables
		private static HalfLinkReport _instance = null;
		private XmlDocument _reportDoc = null;
		private XmlElement _rootElement;
		private AdvancedList<HalfLink> _halfLinksNew = null;
		private string _lastError = string.Empty;
		private string _reportFile = string.Empty;
		private object _syncRoot = new Object();
		#endregion
		#region constructor
		HalfLinkReport()
		{
			_halfLinksNew = new AdvancedList<HalfLink>();
		}
		#endregion
		#region singletone
		/// <summary>
		/// Singleton instance of HalfLinkReport
		/// </summary>
		public static HalfLinkReport Instance
       	{
     		get 
			{
      			if (_instance==null)
        			_instance=new HalfLinkReport();
      			return _instance;
			}
		}
		#endregion
		#region Public Properties
		/// <summary>
		/// HalfLinks is the list containing half links from PLM
		/// </summary>
		public AdvancedList<HalfLink> HalfLinks
		{
			get { return _halfLinksNew; }
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Clear all half links
		/// </summary>
		public void Clear()
		{
			lock(_halfLinksNew)
			{
				_halfLinksNew.Clear();
			}
		}
		/// <summary>
		/// Adds a new half link to the container
		/// </summary>
		/// <param name="link">HalfLink</param>
		public void Add(HalfLink link)
		{
			// Numbering is 1-based and follows the current count, so the third link added gets
			// Index 3. After Clear, numbering starts again at 1.
			link.Index = _halfLinksNew.Count + 1;
			_halfLinksNew.Add(link);
		}
		/// <summary>
		/// Loads a report file with half link data
		/// </summary>
		/// <param name="reportFile">Name of reportFile</param>
		/// <returns>bool. true on success, false if error occured</returns>
		public bool LoadReport(string reportFile)
		{
			bool success = false;
			try
			{
				_reportDoc = new XmlDocument();
				// With no resolver, Load does not fetch external DTDs or entities.
				_reportDoc.XmlResolver = null;
				_reportDoc.Load(reportFile);
				// A root element not named halfLinks leaves _rootElement null, and the load still
				// returns true.
				_rootElement = _reportDoc.SelectSingleNode("halfLinks") as XmlElement;
				_reportFile = reportFile;
				success = true;
			}
			catch (Exception e)
			{
				// On failure only the message is kept, and _reportFile keeps its previous value.
				_lastError = e.Message;
			}
			return success;
		}
		#endregion
	}
}

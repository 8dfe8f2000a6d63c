/*
 * Stores one record's fields as strings, assigned unchanged from the constructor arguments, with
 * no parsing or validation, so empty or null values pass through.
 */
namespace SceneConverter
{
	class Record
	{
		public string _iid;
		public string _group;
		public string _recordControl;
		public string _data1;
		public string _data2;
		public string _data3;

		public Record(string iid, string group, string recordControl, string data1, string data2, string data3)
		{
			_iid = iid;
			_group = group;
			_recordControl = recordControl;
			_data1 = data1;
			_data2 = data2;
			_data3 = data3;
		}
	}
}

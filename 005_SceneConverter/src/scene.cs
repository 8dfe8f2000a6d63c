/*
 * Models a scene built around one controller: the constructor wraps the controller device in a
 * SceneMember, marks it as controller and adds it first to _members. Names are built from
 * location, device name, channel or button, and id, skipping each empty part. responderName takes
 * these parts from the member picked by firstResponder, while controllerName uses the scene's own
 * fields and also supplies notes(). _dupNumber starts at zero and, when set above zero elsewhere,
 * appends a numeric suffix to the responder name.
 */
using System;
using System.Collections.Generic;

namespace SceneConverter
{
	class Scene
	{
		private string _iid;
		private string _group;
		private string _devName;
		private string _lastTriggered;
		private string _command;
		private string _notes;
		private string _location;
		private string _channelName;
		public int _dupNumber;
		public List<SceneMember> _members;
		private SceneMember controllerMember;

		public Scene(string devName, string iid, string group, string onLevel, string rampRate, string location, string channelName, bool isSceneController)
		{
			_devName = devName;
			_iid = iid;
			_group = group;
			_lastTriggered = "";
			_command = "";
			_notes = "";
			_location = location;
			_channelName = channelName;
			_members = new List<SceneMember> ();
			controllerMember = new SceneMember (iid, devName, group, onLevel, rampRate, group, location, channelName, isSceneController);
			controllerMember.setController ();
			_members.Add (controllerMember);
			_dupNumber = 0;
		}

		public string SceneName()
		{
			return responderName ();
		}

		public string responderName()
		{
			// With location "Kitchen", an empty display name, an empty channel, button() giving 3,
			// id "AB" and _dupNumber 2, the result is "ZZ - Kitchen - Button 3 - AB - 2".
			string sceneName = "ZZ";
			if (!firstResponder()._locationName.Equals(""))
				sceneName = sceneName + " - " + firstResponder()._locationName;
			if (!firstResponder()._displayName.Equals (""))
				sceneName = sceneName + " - " + firstResponder ()._displayName;
		    if (!firstResponder()._channelName.Equals(""))
		        sceneName = sceneName + " - " + firstResponder()._channelName;
		    else
		        sceneName = sceneName + " - Button " + firstResponder().button();
			sceneName = sceneName + " - " + firstResponder ()._iid;
			if (_dupNumber > 0)
				sceneName = sceneName + " - " + _dupNumber.ToString ();
			return sceneName;
		}

		public string controllerName()
		{
			string sceneName = "Original Scene Controller:";
			if (!_location.Equals(""))
				sceneName = sceneName + " - " + _location;
			if (!_devName.Equals(""))
				sceneName = sceneName + " - " + _devName;
		    if (!_channelName.Equals(""))
		        sceneName = sceneName + " - " + _channelName;
		    else
		        sceneName = sceneName + " - Button " + _group;
			sceneName = sceneName + " - " + _iid;
			return sceneName;
		}

		SceneMember firstResponder()
		{
			if (_members.Count > 0) {
				// When the controller's group is "1", the controller is its own first responder
				// and the other members are not examined.
				if (controllerMember._group.Equals ("1"))
					return controllerMember;
				else {
					// The member other than the controller's own device with the lowest data3No;
					// the controller itself if there is none.
					SceneMember first = null;
					for (int i = 0; i < _members.Count; i++) {
						if (!_members [i]._iid.Equals (_iid) && (first == null || _members [i].data3No () < first.data3No ()))
							first = _members [i];
					}
					return first ?? controllerMember;
				}
			} else
				return null;
		}

		public string iid()
		{
			return _iid;
		}

		public string devName()
		{
			return _devName;
		}

		public string channelName()
		{
		    if (!_channelName.Equals(""))
		        return _channelName;
		    return ("Button " + _group);
		}

		public string group()
		{
			return _group;
		}

		public int groupInt()
		{
			// Convert.ToInt32 throws FormatException for a non-numeric group and returns 0 for a
			// null group.
			return Convert.ToInt32 (_group);
		}

		public string lastTriggered()
		{
			return _lastTriggered;
		}

		public string command()
		{
			return _command;
		}

		public string notes()
		{
			return controllerName ();
		}

		public string location()
		{
			return _location;
		}

		public bool gatewayAsOnlyResponder(string gatewayID)
		{
			bool found = false;
			// True only when there are exactly two members and one whose controller() is "False"
			// has the gateway id.
			if (_members.Count == 2) {
				foreach (SceneMember s in _members) {
					if (s.controller ().Equals ("False") && s._iid.Equals (gatewayID))
						found = true;
				}
			}
			return found;
		}

	}
}

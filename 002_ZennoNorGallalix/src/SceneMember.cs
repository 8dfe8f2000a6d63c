/*
 * Holds one device group's membership in a scene: its controller and responder roles, three data
 * bytes, a tag byte of flags and a display status, plus a snapshot of the roles and data that
 * DiscardChange restores. Construction calls Initialize, which looks up the active device for the
 * address and picks a ResponseType and default roles and data from its category and subcategory.
 * CanControl and CanRespond then gate the role setters. Edits through the setters raise Modified,
 * ResetStatus commits them to the snapshot and tag, and CreateDatabaseRecord builds link records
 * from the current values. LoadFromSettings and SaveToSettings move the same fields to and from a
 * settings node.
 */
namespace ZennoNor.Gallalix
{

public class SceneMember
{
private GallalixAddress _iid;
private ResponseType _groupType;
private byte _group;
/// <summary>
/// Group number written into link records. It equals _group except for groups other than 1 on
/// thermostat and TempLinc devices, where Initialize makes it one lower, so group 2 gives 1.
/// </summary>
private byte _controllerGroup;
/// <summary>
/// Each data byte and role flag has a Copy twin holding the last committed value. SetSettings,
/// ResetStatus and Initialize refresh the twins, and DiscardChange copies them back.
/// </summary>
private byte _data1;
private byte _data1Copy;
private byte _data2;
private byte _data2Copy;
private byte _data3;
private byte _data3Copy;
private string _status;
/// <summary>
/// Set by Initialize to the address string, a dot and the group as two uppercase hex digits, so
/// group 10 gives a suffix of .0A.
/// </summary>
private string _memberID = string.Empty;
private string _name = string.Empty;
/// <summary>
/// Holds the status text to restore while a temporary status set through TempStatus is shown. While
/// it is non-empty, Status stops reporting Awaiting Save.
/// </summary>
private string _tempStatus = string.Empty;
/// <summary>
/// Flag bits: 0x1 and 0x2 mark the responder and controller roles as committed by ResetStatus. 0x4
/// and 0x8 select the unlock and lock cases of a MorningLinc member and 0x10 reverses them. 0x20 is
/// set by the four-argument constructor for a multi-group device.
/// </summary>
private byte _tag;
private bool _controller;
private bool _controllerCopy;
private bool _responder;
private bool _responderCopy;
private bool _newlyAdded;
/// <summary>
/// Marks uncommitted edits. It starts equal to _newlyAdded, so a new member is pending until
/// ResetStatus runs.
/// </summary>
private bool _modified;

/// <summary>
/// Builds a member whose tag starts at 0. newlyAdded must be stored before Initialize runs, because
/// Initialize reads it to choose the thermostat and TempLinc defaults.
/// </summary>
public SceneMember(GallalixAddress iid, byte group, bool newlyAdded)
{
    this._iid = iid;
    this._group = group;
    this._newlyAdded = newlyAdded;
    this._modified = newlyAdded;
    this.Initialize();
}

/// <summary>
/// Same as the three-argument constructor, but records multiGroupDevice in tag bit 0x20 before
/// Initialize runs; the other tag bits stay zero.
/// </summary>
public SceneMember(GallalixAddress iid, byte group, bool newlyAdded, bool multiGroupDevice)
{
    this._iid = iid;
    this._group = group;
    this._newlyAdded = newlyAdded;
    this._modified = newlyAdded;
    if (multiGroupDevice)
    {
        this._tag = (byte)(this._tag | 0x20);
    }
    else
    {
        this._tag &= 0xdf;
    }
    this.Initialize();
}

/// <summary>
/// Sets roles and data together with their snapshot, so nothing is marked modified and
/// DiscardChange has nothing to undo. The role values skip the CanControl and CanRespond checks
/// that the property setters apply.
/// </summary>
public void SetSettings(bool controller, bool responder, byte data1, byte data2, byte data3)
{
    this._controller = controller;
    this._controllerCopy = controller;
    this._responder = responder;
    this._responderCopy = responder;
    this._data1 = data1;
    this._data1Copy = data1;
    this._data2 = data2;
    this._data2Copy = data2;
    this._data3 = data3;
    this._data3Copy = data3;
}

/// <summary>
/// Reverts roles and data to the snapshot and clears Modified, but leaves NewlyAdded and the tag
/// untouched. A member that was never committed therefore reverts to the defaults Initialize chose.
/// </summary>
public void DiscardChange()
{
    this._controller = this._controllerCopy;
    this._responder = this._responderCopy;
    this._data1 = this._data1Copy;
    this._data2 = this._data2Copy;
    this._data3 = this._data3Copy;
    this._modified = false;
}

public bool NewlyAdded
{
    get
    {
        return this._newlyAdded;
    }
    // Also sets Modified to the same value, so assigning false clears Modified even when roles or
    // data have been edited.
    set
    {
        this._newlyAdded = value;
        this._modified = value;
    }
}

public string MemberName
{
    get
    {
        return this._name;
    }
}

public string MemberID
{
    get
    {
        return this._memberID;
    }
}

public GallalixAddress MemberAddress
{
    get
    {
        return this._iid;
    }
}
public byte Group
{
    get
    {
        return this._group;
    }
}

public byte Data1
{
    get
    {
        return this._data1;
    }

    // Modified is raised only on a real change. Setting the old value back does not clear it; only
    // DiscardChange, ResetStatus or NewlyAdded set to false do.
    set
    {
        if (value != this._data1)
        {
            this._data1 = value;
            this._modified = true;
        }
    }
}

public byte Data2
{
    get
    {
        return this._data2;
    }

    // Same change check as Data1.
    set
    {
        if (value != this._data2)
        {
            this._data2 = value;
            this._modified = true;
        }
    }
}

public byte Data3
{
    get
    {
        return this._data3;
    }

    // Same change check as Data1.
    set
    {
        if (value != this._data3)
        {
            this._data3 = value;
            this._modified = true;
        }
    }
}

public ResponseType GroupType
{
    get
    {
        return this._groupType;
    }
}

/// <summary>
/// False for the unknown, standalone, read-only and responder-only types listed below, true for
/// every other type. The IsController setter ignores changes while this is false.
/// </summary>
public bool CanControl
{
    get
    {
        bool result = true;

        switch (this._groupType)
        {
        case ResponseType.Unknown:
        case ResponseType.DimmableRO:
        case ResponseType.RelayRO:
        case ResponseType.MorningLinc:
        case ResponseType.ThermostatRO:
        case ResponseType.StandAlone:
        case ResponseType.FanLinc:
        case ResponseType.TempLincRO:
        case ResponseType.DimmableBulb:
            result = false;
            break;

        default:
            break;
        }

        return result;
    }
}

/// <summary>
/// False only for Unknown, ControllerOnly, PlmGroup and StandAlone. The MorningLinc and
/// ThermostatRO labels fall through to the default and stay true.
/// </summary>
public bool CanRespond
{
    get
    {
        bool result = true;

        switch (this._groupType)
        {
        case ResponseType.Unknown:
        case ResponseType.ControllerOnly:
        case ResponseType.PlmGroup:
        case ResponseType.StandAlone:
            result = false;
            break;

        case ResponseType.MorningLinc:
        case ResponseType.ThermostatRO:
        default:
            break;
        }

        return result;
    }
}

public bool IsController
{
    get
    {
        return this._controller;
    }

    // Ignored when the group type cannot control or the value is unchanged, so neither case marks
    // the member modified.
    set
    {
        if (this.CanControl && value != this._controller)
        {
            this._controller = value;
            this._modified = true;
        }
    }
}

public bool IsResponder
{
    get
    {
        return this._responder;
    }

    set
    {
        if (this.CanRespond && value != this._responder)
        {
            this._responder = value;
            this._modified = true;
        }
    }
}

/// <summary>
/// True when the controller role has been turned off since a commit stored it. ResetStatus sets tag
/// bit 0x2 when the controller was on, so clearing IsController afterwards makes this true until
/// the next ResetStatus clears the bit. A tag loaded from settings has the same effect.
/// </summary>
public bool IsControllerRemoved
{
    get
    {
        return !this._controller && (byte)(this._tag & 0x2) == 0x2;
    }
}

/// <summary>
/// Responder counterpart of IsControllerRemoved, based on tag bit 0x1.
/// </summary>
public bool IsResonderRemoved
{
    get
    {
        return !this._responder && (byte)(this._tag & 0x1) == 0x1;
    }
}

public bool Modified
{
    get
    {
        return this._modified;
    }
}

public byte Tag
{
    get
    {
        return this._tag;
    }

    set
    {
        this._tag = value;
    }
}

public string Status
{
    get
    {
        // While there are unsaved edits and no temporary status is active, the stored text is
        // hidden behind Awaiting Save. SaveToSettings writes _status, not this computed value.
        if (this._modified && string.IsNullOrEmpty(this._tempStatus))
        {
            return "Awaiting Save";
        }

        return this._status;
    }

    set
    {
        this._status = value;
    }
}

/// <summary>
/// A non-empty value stashes the current Status in _tempStatus and shows the new value. An empty or
/// null value puts the stashed text back and ends the temporary state. Because the stash reads
/// Status, a modified member stashes Awaiting Save, which then becomes _status when it is restored.
/// </summary>
public string TempStatus
{
    set
    {
        if (string.IsNullOrEmpty(value))
        {
            this._status = this._tempStatus;
            this._tempStatus = string.Empty;
        }
        else
        {
            this._tempStatus = this.Status;
            this._status = value;
        }
    }
}

/// <summary>
/// Called after a save: the current data and roles become the undo snapshot and tag bits 0 and 1
/// record which roles are now stored on the device. Other tag bits are kept.
/// </summary>
public void ResetStatus()
{
    this._newlyAdded = false;
    this._modified = false;
    this._controllerCopy = this._controller;
    this._responderCopy = this._responder;
    this._data1Copy = this._data1;
    this._data2Copy = this._data2;
    this._data3Copy = this._data3;
    // After a commit Status reads empty until something sets it.
    this._status = string.Empty;
    if (this._responder)
    {
        this._tag = (byte)(this._tag | 0x1);
    }
    else
    {
        this._tag = (byte)(this._tag & 0xfe);
    }

    if (this._controller)
    {
        this._tag = (byte)(this._tag | 0x2);
    }
    else
    {
        this._tag = (byte)(this._tag & 0xfd);
    }
}

/// <summary>
/// Builds a text summary of the responder data for the group type. An empty string comes back when
/// the member is not a responder or the type has no format.
/// </summary>
public string GetSettingsDisplay()
{

    if (this._responder)
    {
        // Both helpers are built from the raw bytes before the switch, although only some cases
        // read them.
        GallalixOnLevel light = new GallalixOnLevel(this._data1);
        GallalixRampRate ramp = new GallalixRampRate(this._data2);
        switch (this._groupType)
        {
        case ResponseType.Dimmable:
        case ResponseType.DimmableRO:
            return string.Format("Level: {0}, Ramp Rate: {1}",
                light.DisplayName, ramp.FriendlyName);

        case ResponseType.MorningLinc:
            // Tag bit 0x10 swaps On and Off in the text, and bits 0x8 and 0x4 choose lock, unlock
            // or both. Example: tag 0x18 has 0x8 set and 0x4 clear with reverse, giving Lock when
            // Off. When neither bit is set, the unlock wording is still returned.
            bool reverse = (this._tag & 0x10) == 0x10;
            if ((this._tag & 0xc) == 0xc)
            {
                if (reverse)
                {
                    return "Lock when Off, Unlock when On";
                }
                else
                {
                    return "Lock when On, Unlock when Off";
                }
            }
            else if ((this._tag & 0x8) == 0x8)
            {
                if (reverse)
                {
                    return "Lock when Off";
                }
                else
                {
                    return "Lock when On";
                }
            }
            else
            {
                if (reverse)
                {
                    return "Unlock when On";
                }
                else
                {
                    return "Unlock when Off";
                }
            }

        case ResponseType.Relay:
        case ResponseType.RelayRO:
        case ResponseType.TouchLinc:
            return "Level: " + light.DisplayName;

        case ResponseType.ThermostatRO:
            // data1 selects both mode and fan. For example, 17 gives Heat with fan Always On, and
            // 2 gives Cool with fan Auto. Values outside 0-2 and 16-18 show Auto mode.
            string mode = "Auto";
            if (this._data1 == 0 || this._data1 == 16)
            {
                mode = "Off";
            }
            else if (this._data1 == 1 || this._data1 == 17)
            {
                mode = "Heat";
            }
            else if (this._data1 == 2 || this._data1 == 18)
            {
                mode = "Cool";
            }

            string fan = (this._data1 > 9) ? "Always On" : "Auto";

            // The cool set point comes from data2 and the heat set point from data3, matching the
            // defaults Initialize stores for a new thermostat member.
            return string.Format("Mode: {0}, Fan mode: {1}, Cool Set Point {2}, Heat Set Point {3}",
                mode, fan, this._data2, this._data3);

        case ResponseType.TempLincRO:
            // The low three bits of data3 give the mode, and values 4 to 7 show Time of Day. Bits
            // 0x4, 0x10 and 0x40 give the fan, energy and respond settings. With the Initialize
            // default 0x41 this reads Auto mode, fan Auto, energy Off and respond On.
            int modeValue = this._data3 & 7;
            string modeName = "Time of Day";
            if (modeValue == 0)
            {
                modeName = "Off";
            }
            else if (modeValue == 1)
            {
                modeName = "Auto";
            }
            else if (modeValue == 2)
            {
                modeName = "Heat";
            }
            else if (modeValue == 3)
            {
                modeName = "Cool";
            }

            string fanValue = ((this._data3 & 4) == 0) ? "Auto" : "Always";
            string energy = ((this._data3 & 16) != 0) ? "On" : "Off";
            string response = ((this._data3 & 64) != 0) ? "On" : "Off";

            // Unlike ThermostatRO, heat comes from data1 here, which is where Initialize stores it
            // for TempLinc members.
            return string.Format("Mode: {0}, Fan: {1}, Cool Set Point: {2}, Heat Set Point: {3}, Respond to: {4}, Energy: {5}",
                modeName, fanValue, this._data2, this._data1, response, energy);

        case ResponseType.RelayIOLinc:
            // Any non-zero data1 reads as closed.
            if (this._data1 == 0)
            {
                return "Relay open";
            }
            else
            {
                return "Relay close";
            }

        case ResponseType.FanLinc:
            string fanMode = "Off";
            // Thresholds on data1: 255 is High, 128-254 Medium, 1-127 Low and 0 Off.
            if (this._data1 > 0xfe)
            {
                fanMode = "High";
            }
            else if (this._data1 > 0x7f)
            {
                fanMode = "Medium";
            }
            else if (this._data1 > 0)
            {
                fanMode = "Low";
            }
            return "Level: " + fanMode;

        case ResponseType.DimmableBulb:
            // The ramp rate is looked up in the bulb table, which is what Initialize's 0x1e data2
            // default for this type is read against.
            GallalixRampRate lincRamp = new GallalixRampRate(this._data2, GallalixRampRate.BulbLincRampRates);
            return string.Format("Level: {0}, Ramp Rate: {1}",
                light.DisplayName, lincRamp.FriendlyName);

        default:
            return string.Empty;
        }
    }

    return string.Empty;
}

/// <summary>
/// Builds one link record for this member paired with m. With iControl the record uses control
/// value 0xe2, this member's controller group, and data firmwareRetry, data2 and the controller
/// group. Otherwise it uses 0xa2, m's controller group and this member's three data bytes.
/// MorningLinc responders take the last branch instead, and null comes back there when neither tag
/// bit 0x8 nor 0x4 is set.
/// </summary>
public GallalixDatabaseRecord CreateDatabaseRecord(SceneMember m, bool iControl, byte firmwareRetry)
{
    GallalixDatabaseRecord record = null;
    if (iControl)
    {
        record = new GallalixDatabaseRecord(new GallalixDatabaseRecordControl(0xe2),
            (GallalixGroup)(int)this._controllerGroup,
            m.MemberAddress,
            firmwareRetry, this._data2, this._controllerGroup);
    }
    else if (this._groupType != ResponseType.MorningLinc)
    {
        record = new GallalixDatabaseRecord(new GallalixDatabaseRecordControl(0xa2),
            (GallalixGroup)(int)m._controllerGroup,
            m.MemberAddress, this._data1, this._data2, this._data3);
    }
    else
    {
        // Reverse comes from m's tag, but the lock and unlock choice comes from this member's tag.
        // The chosen bytes are written into this member's data fields without raising Modified.
        // When both bits are set, the 0x4 record replaces the 0x8 one and is the one returned.
        // Example: without reverse, bit 0x8 gives data 0xff,0,0 and bit 0x4 gives 0,0,1.
        bool reverse = (m._tag & 0x10) == 0x10;
        if ((this._tag & 0x8) == 0x8)
        {
            this._data1 = reverse ? (byte)0x0 : (byte)0xff;
            this._data2 = 0;
            this._data3 = 0;
            record = new GallalixDatabaseRecord(new GallalixDatabaseRecordControl(0xa2),
             (GallalixGroup)(int)m._controllerGroup,
             m.MemberAddress, this._data1, this._data2, this._data3);
        }
        if ((this._tag & 0x4) == 0x4)
        {
            this._data1 = reverse ? (byte)0xff : (byte)0x0;
            this._data2 = 0;
            this._data3 = 1;
            record = new GallalixDatabaseRecord(new GallalixDatabaseRecordControl(0xa2),
             (GallalixGroup)(int)m._controllerGroup,
             m.MemberAddress, this._data1, this._data2, this._data3);
        }
    }

    return record;
}

#region Save and Restore Settings

/// <summary>
/// Rebuilds a member from a settings node, or returns null for a null node. The constructor's
/// Initialize still runs first, so the group type, name and ID come from the live device.
/// SetSettings then replaces roles, data and snapshot with the stored values, and the stored tag
/// replaces the constructor's.
/// </summary>
internal static SceneMember LoadFromSettings(ZennoNor.Settings.ISettingNode memberNode)
{
    if (memberNode != null)
    {
        GallalixAddress iid = GallalixAddress.FromString(memberNode.GetStringValue("iid",
            GallalixAddress.InvalidAddress.StringAddress()));
        // When keys are missing, the data defaults match those Initialize uses for group 1: 0xff,
        // 0x1c and a data3 equal to the group.
        byte group = memberNode.GetValue<byte>("group", 0x01);
        bool controller = memberNode.GetValue<bool>("controller", false);
        bool responder = memberNode.GetValue<bool>("responder", false);
        byte data1 = memberNode.GetValue<byte>("data1", 0xff);
        byte data2 = memberNode.GetValue<byte>("data2", 0x1c);
        byte data3 = memberNode.GetValue<byte>("data3", 0x01);

        byte tag = memberNode.GetValue<byte>("tag", 0x00);
        string status = memberNode.GetStringValue("status", string.Empty);
        // A stored 0 means no status, and an empty or missing one means Done.
        if (status == "0")
        {
            status = string.Empty;
        }
        else if (status == string.Empty)
        {
            status = "Done";
        }

        // Passing false keeps Modified off, so the loaded member starts with no pending edits.
        SceneMember member = new SceneMember(iid, group, false);
        member.SetSettings(controller, responder, data1, data2, data3);
        member._status = status;
        member._tag = tag;

        return member;
    }

    return null;
}

/// <summary>
/// Writes the fields LoadFromSettings reads and returns false only when the node is null. An empty
/// status written here loads back as Done.
/// </summary>
internal bool SaveToSettings(ZennoNor.Settings.ISettingNode memberNode)
{
    bool saved = false;
    if (memberNode != null)
    {
        memberNode.SetStringValue("iid", this._iid.StringAddress());
        memberNode.SetValue<byte>("group", this._group);
        memberNode.SetValue<bool>("controller", this._controller);
        memberNode.SetValue<bool>("responder", this._responder);
        memberNode.SetValue<byte>("data1", this._data1);
        memberNode.SetValue<byte>("data2", this._data2);
        memberNode.SetValue<byte>("data3", this._data3);
        memberNode.SetStringValue("status", this._status);
        memberNode.SetValue<byte>("tag", this._tag);

        saved = true;
    }

    return saved;
}
#endregion

/// <summary>
/// Derives the ID and default data, and, when the address matches an active device, the roles,
/// group type and display name. Without a device the roles stay false, the name stays empty and the
/// group type is unchanged. Both roles start true, and each branch clears the ones its type cannot
/// have. Subcategories not matched inside a listed category leave both roles on and the group type
/// unchanged, while unlisted categories become StandAlone with no roles.
/// </summary>
private void Initialize()
{
    this._memberID = string.Format("{0}.{1:X2}", this._iid.StringAddress(), this._group);

    IGallalixDevice device = GallalixCore.IGallalixCore.GetActiveDevice(this._iid);
    this._controllerGroup = this._group;
    this._data1 = 0xff;
    this._data2 = 0x1c;
    // data3 starts as the controller group, so group 3 gives data3 3; the thermostat and TempLinc
    // branches may overwrite it.
    this._data3 = this._controllerGroup;
    if (device != null)
    {
        GallalixDeviceInfo info = device.DeviceInfo;
        byte devCat = (byte)info.SubCategory;
        this._controller = true;
        this._controllerCopy = true;
        this._responder = true;
        this._responderCopy = true;
        // A device that reports itself as controller-only takes this path before the category
        // mapping is consulted.
        if (device.IsControllerOnly)
        {
            this._groupType = ResponseType.ControllerOnly;
            this._responder = false;
            this._responderCopy = false;
        }
        else
        {
            switch ((byte)info.Category)
            {
            case 0x00:
                switch (devCat)
                {
                case 0x04:
                case 0x05:
                case 0x06:
                case 0x10:
                case 0x11:
                case 0x12:
                    this._groupType = ResponseType.ControllerOnly;
                    this._responder = false;
                    this._responderCopy = false;
                    break;

                default:
                    break;
                }

                break;

            case 0x01:
                switch (devCat)
                {
                case 0x21:
                    this._groupType = ResponseType.DimmableRO;
                    this._controller = false;
                    this._controllerCopy = false;
                    break;

                case 0x2E:
                    // On this subcategory, group 2 is typed as FanLinc and every other group as
                    // DimmableRO, with the controller role off in both cases.
                    if (this._group == 0x02)
                    {
                        this._groupType = ResponseType.FanLinc;
                    }
                    else
                    {
                        this._groupType = ResponseType.DimmableRO;
                    }
                    this._controller = false;
                    this._controllerCopy = false;
                    break;

                case 0x3A:
                    this._groupType = ResponseType.DimmableBulb;
                    this._controller = false;
                    this._controllerCopy = false;
                    this._data2 = 0x1e;
                    break;

                default:
                    // Groups above 1 on the remaining subcategories of this category map to Relay
                    // with both roles kept.
                    if (this._group > 0x01)
                    {
                        this._groupType = ResponseType.Relay;
                    }
                    else if (device.IsResponderOnly)
                    {
                        this._groupType = ResponseType.DimmableRO;
                        this._controller = false;
                        this._controllerCopy = false;
                    }
                    else
                    {
                        this._groupType = ResponseType.Dimmable;
                    }
                    break;
                }
                break;

            case 0x02:
                // This category starts with data2 zero instead of the 0x1c default.
                this._data2 = 0x00;
                switch (devCat)
                {
                case 0x06:
                case 0x08:
                case 0x09:
                case 0x0C:
                case 0x17:
                    this._groupType = ResponseType.RelayRO;
                    this._controller = false;
                    this._controllerCopy = false;
                    break;

                default:
                    if (device.IsResponderOnly)
                    {
                        this._groupType = ResponseType.RelayRO;
                        this._controller = false;
                        this._controllerCopy = false;
                    }
                    else
                    {
                        this._groupType = ResponseType.Relay;
                    }
                    break;
                }
                break;

            case 0x03:
                if (devCat == 0x24 || devCat == 0x27)
                {
                    this._groupType = ResponseType.TouchLinc;
                }
                else
                {
                    // PLM
                    this._groupType = ResponseType.PlmGroup;
                    this._responder = false;
                    this._responderCopy = false;
                }
                break;

            case 0x05:
                var thermostat = device as IThermostat;
                var templinc = device as ITempLinc;
                if (thermostat != null)
                {
                    // Group 1 is typed ThermostatRO. Data is seeded only for a newly added member:
                    // mode byte 3, then 76 and 68 when the set points sit at the temperature
                    // limits, and half the byte set point otherwise.
                    if (this._group == 0x01)
                    {
                        if (this._newlyAdded)
                        {
                            this._data1 = 0x03;
                            this._data1Copy = this._data1;
                            this._data2 = thermostat.CoolSetPoint == GallalixTemperature.MaximumTemperature ?
                                (byte)76 : (byte)((byte)thermostat.CoolSetPoint / 2);
                            this._data2Copy = this._data2;
                            this._data3 = thermostat.HeatSetPoint == GallalixTemperature.MinimumTemperature ?
                                (byte)68 : (byte)((byte)thermostat.HeatSetPoint / 2);
                            this._data3Copy = this._data3;
                        }
                        this._groupType = ResponseType.ThermostatRO;
                        this._controller = false;
                        this._controllerCopy = false;
                    }
                    else
                    {
                        // Other groups become controller-only with the link group one lower; group
                        // 2 gives controller group 1 and data3 1.
                        this._controllerGroup--;
                        this._data3 = this._controllerGroup;
                        this._data3Copy = this._controllerGroup;
                        this._groupType = ResponseType.ControllerOnly;
                        this._responder = false;
                        this._responderCopy = false;
                    }
                }
                else if (templinc != null)
                {
                    if (this._group == 0x01)
                    {
                        if (this._newlyAdded)
                        {
                            this._data3 = 0x41;
                            this._data3Copy = this._data3;
                            // Set points are converted to Celsius unless the device uses
                            // Fahrenheit. Cool goes to data2 and heat to data1, matching how
                            // GetSettingsDisplay reads them.
                            if (!templinc.IsFahrenheit)
                            {
                                this._data2 = (byte)Converter.ToCelsius(templinc.CoolSetPoint);
                                this._data1 = (byte)Converter.ToCelsius(templinc.HeatSetPoint);
                            }
                            else
                            {
                                this._data2 = templinc.CoolSetPoint;
                                this._data1 = templinc.HeatSetPoint;

                            }
                            this._data2Copy = this._data2;
                            this._data1Copy = this._data1;
                        }
                        this._groupType = ResponseType.TempLincRO;
                        this._controller = false;
                        this._controllerCopy = false;
                    }
                    else
                    {
                        this._controllerGroup--;
                        this._data3 = this._controllerGroup;
                        this._data3Copy = this._controllerGroup;
                        this._groupType = ResponseType.ControllerOnly;
                        this._responder = false;
                        this._responderCopy = false;
                    }
                }
                break;

            case 0x07:
                if (devCat == 0x00 || devCat == 0x0D)
                {
                    this._groupType = ResponseType.RelayIOLinc;
                }
                else if (devCat == 0x09)
                {
                    this._groupType = ResponseType.ControllerOnly;
                    this._responder = false;
                    this._responderCopy = false;
                }
                break;

            case 0x09:
                if (devCat == 0x0A || devCat == 0x0B || devCat == 0x10)
                {
                    this._groupType = ResponseType.Relay;
                }
                break;

            case 0x0E:
                if (devCat == 0x01 || devCat == 0x02 || devCat == 0x03)
                {
                    this._groupType = ResponseType.Relay;
                }
                break;

            case 0x0F:
                if (devCat == 0x06)
                {
                    this._groupType = ResponseType.MorningLinc;
                    this._controller = false;
                    this._controllerCopy = false;
                }
                break;

            case 0x10:
                switch (devCat)
                {
                case 0x01:
                case 0x02:
                case 0x03:
                    this._groupType = ResponseType.ControllerOnly;
                    this._responder = false;
                    this._responderCopy = false;
                    break;

                default:
                    break;
                }
                break;

            default:
                this._groupType = ResponseType.StandAlone;
                this._controller = false;
                this._controllerCopy = false;
                this._responder = false;
                this._responderCopy = false;
                break;
            }
        }

        // The channel name is appended only when the channel exists and its name differs from the
        // device's.
        IGallalixChannel channel = device.GetChannel(this._group);
        if ((channel != null) && (channel.DisplayName != device.DisplayName))
        {
            this._name = device.DisplayName + " - " + channel.DisplayName;
        }
        else
        {
            this._name = device.DisplayName;
        }
    }
    // The snapshot is taken last, so DiscardChange returns to whatever defaults the branches above
    // chose. This also runs when no device was found.
    this._data1Copy = this._data1;
    this._data2Copy = this._data2;
    this._data3Copy = this._data3;
}
}
}

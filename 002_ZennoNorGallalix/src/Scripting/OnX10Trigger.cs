using ZennoNor.Settings;
using ZennoNor.X10;

namespace ZennoNor.Gallalix.Scripting
{
   /// <summary>
   /// A trigger that will activate upon receipt of the specified X10 Message
   /// </summary>
   public class OnX10Trigger : Trigger
   {
      /// <summary>
      /// Until it is set or loaded, the message holds the invalid house, unit and command codes, so
      /// it carries no real address.
      /// </summary>
      private X10Message _message = new X10Message(X10HouseCodes.InvalidHouseCode, X10UnitCodes.InvalidUnitCode, X10Commands.InvalidCommand);

      /// <summary>
      /// default constructor - use Load() to configure
      /// </summary>
      public OnX10Trigger() : base()
      {
      }

      /// <summary>
      /// constructor used by Manger to create triggers
      /// </summary>
      /// <param name="descriptor"></param>
      /// <param name="source"></param>
      public OnX10Trigger(ScriptingItemDescriptor descriptor, ScriptingSourceID source) : base(descriptor, source)
      {
      }

      /// <summary>
      /// The X10 Message of the trigger
      /// </summary>
      public X10Message Message
      {
         get
         {
            return _message;
         }
         set
         {
            _message = value;
         }
      }

      //------------------------
      protected override bool OnLoad(ISettingNode node)
      {
         X10HouseCodes house = X10HouseCodes.InvalidHouseCode;
         X10UnitCodes unit = X10UnitCodes.InvalidUnitCode;
         X10Commands cmd = X10Commands.InvalidCommand;

         // Missing keys fall back to the invalid codes' names, the same form OnSave writes.
         house = (X10HouseCodes)node.GetStringValue("houseCode", house.ToString());
         unit = (X10UnitCodes)node.GetStringValue("unitCode", unit.ToString());
         cmd = (X10Commands)node.GetStringValue("command", cmd.ToString());

         // The message is replaced as a whole only after all three parts are read.
         _message = new X10Message(house, unit, cmd);

         return base.OnLoad(node);
      }

      //------------------------
      protected override bool OnSave(ISettingNode node)
      {
         // Stored as enum names under the same keys OnLoad reads, so the two must stay in step.
         node.SetStringValue("houseCode", _message.X10HouseCode.ToString());
         node.SetStringValue("unitCode", _message.X10UnitCode.ToString());
         node.SetStringValue("command", _message.X10Command.ToString());
         return base.OnSave(node);
      }

      /// <summary>
      /// returns "On X10: (H|U|C);
      /// </summary>
      public override string DisplayName
      {
         get
         {
            string s = string.Format("On X10: {0}", _message.ToString());
            return s;
         }
      }
   }

}

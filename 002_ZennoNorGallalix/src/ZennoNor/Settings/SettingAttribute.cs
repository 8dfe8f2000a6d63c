using System;

namespace ZennoNor.Settings
{
   /// <summary>
   /// Represents a setting attribute
   /// SettingObject derived classes may use this attribute to declare setting 
   /// fields or properties.
   /// </summary>
   public class SettingAttribute : Attribute
   {
      private readonly string attributeName;
      private readonly string elementName;
      /// <summary>
      /// attribute name to use when serializing
      /// </summary>
      public string AttributeName
      {
         get
         {
            return attributeName;
         }
      }

      /// <summary>
      /// element name to use when serializing
      /// </summary>
      public string ElementName
      {
         get
         {
            return elementName;
         }
      }

      /// <summary>
      /// order to serialize this setting - helpful for 
      /// handlers to determine how to setup the object
      /// </summary>
      public int Order
      {
         get
         {
            return order;
         }
      }
      /// <summary>
      /// Only the int-taking constructors change this.
      /// </summary>
      private readonly int order = int.MaxValue;

      /// <summary>
      /// Constructor
      /// </summary>
      public SettingAttribute()
      {
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="attributeName">if attribute is to be used during serialization,
      /// this will be the name of the serialized attribute</param>
      public SettingAttribute(string attributeName)
      {
         // The single-string form sets the attribute name, not the element name.
         this.attributeName = attributeName;
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="elementName">if the type of the setting's field or property is complex
      /// you can override the element name - the element name defaults to the name of the field or property</param>
      /// <param name="attributeName">if attribute is to be used during serialization,
      /// this will be the name of the serialized attribute</param>
      public SettingAttribute(string elementName, string attributeName)
      {
         // In the two-string form the element name comes first, which is the reverse of what a
         // reader of the single-string form might expect.
         this.elementName = elementName;
         this.attributeName = attributeName;
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="order">order of serialization</param>
      public SettingAttribute(int order)
      {
         this.order = order;
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="attributeName">attribute name (optional)</param>
      /// <param name="order">order of serialization</param>
      public SettingAttribute(string attributeName, int order)
      {
         this.attributeName = attributeName;
         this.order = order;
      }
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="elementName">element name (optional)</param>
      /// <param name="attributeName">attribute name (optional)</param>
      /// <param name="order">order of serialization</param>
      public SettingAttribute(string elementName, string attributeName, int order)
      {
         this.elementName = elementName;
         this.attributeName = attributeName;
         this.order = order;
      }
   }
}

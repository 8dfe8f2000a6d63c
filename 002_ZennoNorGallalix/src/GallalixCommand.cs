/*
 * Wraps one command byte in a reference type that compares, hashes and orders by that byte alone,
 * so two separate instances holding 0x11 are equal under ==, Equals and the IEquatable interface.
 * Strings and bytes convert both ways through FromString, FromByte and implicit operators, and
 * Converter does the hex formatting and parsing. Named static instances hold the standard command
 * bytes. InvalidCommand, built in the static constructor, holds 0x00, and Validate and IsValid
 * only test equality against it, so any other instance holding 0x00 also counts as invalid.
 */
using System;
using ZennoNor.Gallalix;


namespace ZennoNor.Gallalix
{
    /// <summary>
    /// An command that can be sent to an INSTEON device.
    /// </summary>
    public class GallalixCommand : IComparable<GallalixCommand>, IEquatable<GallalixCommand>
    {
        /// <summary>
        /// The only state; every comparison, hash and conversion reads this byte.
        /// </summary>
        private byte _command;



        /// <summary>
        /// Constructs an GallalixCommand from a byte.
        /// </summary>
        /// <param name="command">The byte to convert.</param>
        public GallalixCommand(byte command)
        {
            _command = command;
        }
        /// <summary>
        ///  Initializes a new instance of the <see cref="GallalixCommand"/> class.
        /// </summary>
        /// <param name="command">The command to copy.</param>
        public GallalixCommand(GallalixCommand command)
        {
            // Copies the byte into a new instance. A null argument throws when its field is read.
            _command = command._command;
        }
            

        /// <summary>
        /// The command as a string.
        /// </summary>
        public string Command
        {
            get 
            {
                return StringCommand();
            }
        }
        /// <summary>
        /// The command as a byte.
        /// </summary>
        public byte CommandByte
        {
            get
            {
                return _command;
            }
        }
        /// <summary>
        /// Converts a command to a string format.
        /// </summary>
        /// <returns>The command formatted as a hex number.</returns>
        public string StringCommand()
        {
            // The hex text comes from Converter.StringFromByte, which ToString, Command and the
            // implicit string conversion all share.
            return Converter.StringFromByte(_command);
        
        }

        public bool IsValid
        {
            get
            {
                return Validate();
            }
        }
        public bool Validate()
        {
            // Compares by value through operator ==, so Timeout and BroadcastSuccefull, which also
            // hold 0x00, make IsValid return false.
            if (this == InvalidCommand)
            {
                return false;
            }
            return true;
        }
        public override string ToString()
        {
            return StringCommand();
        }
        public override bool Equals(object obj)
        {
            GallalixCommand other;
            other = (obj as GallalixCommand);

            if ((object)other == null)
            {
                return false;
            }
            // After the type check, equality falls to operator ==, which compares the command
            // bytes.
            return (this == other);
        }
        public bool Equals(GallalixCommand p)
        {
            return (this == p);
        }
        public override int GetHashCode()
        {
            // Hashes the byte, so equal commands get equal hashes as dictionary and set keys need.
            return _command.GetHashCode();
        }
        #region Private members
        #region Implementation of IComparable<GallalixCommand>
        int IComparable<GallalixCommand>.CompareTo(GallalixCommand other)
        {
            // Orders by byte value, so LightOn (0x11) sorts before LightOff (0x13). The other
            // argument is read without a null check, so null throws.
            return this._command.CompareTo(other._command);
        }

        #endregion

        #region Implementation of IEquatable<GallalixCommand>

        bool IEquatable<GallalixCommand>.Equals(GallalixCommand other)
        {
            // Used when the object is reached through IEquatable, as generic collections do.
            // Unlike the public Equals, it reads other directly, so a null argument throws.
            return this._command == other._command;
        }

        #endregion

        #endregion // Private members


        static GallalixCommand()
        {
            // Runs once before the type's first use and fixes the invalid sentinel at byte 0.
            _invalidCommand = new GallalixCommand((byte)0);
        }

        public static GallalixCommand InvalidCommand
        {
            get
            {
                return _invalidCommand;
            }
        
        }
        /// <summary>
        /// Converts a string to an GallalixCommand.  Currently supports just hex strings - 
        /// either #, #0 or 0X.
        /// </summary>
        /// <param name="command">The command to convert.</param>
        /// <returns>An Xsteon Command</returns>
        public static GallalixCommand FromString(string command)
        {
            GallalixCommand result = null;
            byte _commandByte=0;
            bool _success=false;

            // Hex parsing is tried first; TryByteFromInt is tried only when that fails.
            _success = Converter.TryByteFromHex(command,out _commandByte);
            if (!_success)
            {
                _success = Converter.TryByteFromInt(command, out _commandByte);
            }
            if (!_success)
            {
                string message = string.Format("Provided command is not in the right format.");
                // Text that neither parser accepts throws ArgumentException, rather than returning
                // InvalidCommand.
                throw new ArgumentException(message, "command");
            }
            result = new GallalixCommand(_commandByte);
            return result;
        }
        public static GallalixCommand FromByte(byte command)
        {
            GallalixCommand result = null;
            result = new GallalixCommand(command);
            return result;
        }


        private static GallalixCommand _invalidCommand;

        // Standard commands; the values are the command bytes on the wire.
        public static readonly GallalixCommand GetProductDataRequest1 = new GallalixCommand((byte)0x03);
        public static readonly GallalixCommand GetGallalixEngineVersion = new GallalixCommand((byte)0x0D);
        public static readonly GallalixCommand PingRequest = new GallalixCommand((byte)0x0F);
        public static readonly GallalixCommand GetProductDataRequest2 = new GallalixCommand((byte)0x10);
        public static readonly GallalixCommand LightOn = new GallalixCommand((byte)0x11);
        public static readonly GallalixCommand LightOff = new GallalixCommand((byte)0x13);
        public static readonly GallalixCommand LightStatusRequest = new GallalixCommand((byte)0x19);
        /// <summary>
        /// The same instance as LightStatusRequest, so the two are equal even by reference.
        /// </summary>
        public static readonly GallalixCommand GetOnLevel = LightStatusRequest;
        // Second command bytes: 0x00 where a request carries no data, and for a group broadcast.
        public static readonly GallalixCommand Timeout = new GallalixCommand((byte)0x00);
        /// <summary>
        /// Shares the Timeout instance, and with it the byte 0x00 that InvalidCommand also holds.
        /// </summary>
        public static readonly GallalixCommand BroadcastSuccefull = Timeout;
        public static bool operator ==( GallalixCommand lhs, GallalixCommand rhs)
        {
            // Matching references, including two nulls, are equal before any field is read.
            if (Object.ReferenceEquals(lhs, rhs))
            {
                return true;
            }
            // One null and one non-null are unequal, which keeps the field reads below from
            // hitting null.
            if (((object)lhs == null) || ((object)rhs == null))
            {

                return false;
            }

            return ((lhs._command == rhs._command));
        }
        public static bool operator !=(GallalixCommand lhs, GallalixCommand rhs)
        {
            return (!(lhs == rhs));
        }
        public static implicit operator string(GallalixCommand command)
        {
            // A null command throws here, because StringCommand is called on it.
            return command.StringCommand();
        }
        public static implicit operator byte(GallalixCommand command)
        {
            return command.CommandByte;
        }
        public static implicit operator GallalixCommand(string command)
        {
            return GallalixCommand.FromString(command);
        }
        public static implicit operator GallalixCommand(byte command)
        {
            // Each conversion from a byte builds a new instance; equality still holds because it
            // compares bytes.
            return new GallalixCommand(command);
        }


    }
}

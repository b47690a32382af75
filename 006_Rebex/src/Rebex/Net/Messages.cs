/*
 * Defines the channel and channel-setup messages passed over a SecurityPacket connection, one
 * class per message code. A class built from field values serves an outgoing message. A class
 * built from a byte range, offset, length and encoding runs a SecurityPacketParser over it,
 * requires the first parsed value to equal the class's code, and throws SshException otherwise.
 * Every class overrides RC, passing its code byte and then its fields to the static
 * SecurityMessage.RC overloads together with the given packet. Where a class can also parse, the
 * fields go in the order the parser yields them.
 */
using System;
using System.Text;
using System.Net;
using System.Globalization;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

// NOTE: all packets should throw something (don't return null) if parsing failed - otherwise we can get a null-reference exception

namespace Rebex.Net {
	/// <summary>
	/// Holds only a cookie: the first constructor keeps the caller's array as given, and the second
	/// takes it from a packet coded 61.
	/// </summary>
	internal class SetChannelRequest : SecurityMessage {
		private byte[] requestCookie;
		public SetChannelRequest(byte[] cookie) {
			this.requestCookie = cookie;
		}
		public SetChannelRequest(byte[] data, int offset, int length, Encoding encoding) {
			SecurityPacketParser parser = new SecurityPacketParser(data, offset, length, encoding);

			// Any code other than 61 stops parsing with an SshException naming that code, before
			// the cookie is taken.
			byte messageCode = parser.N();
			if (messageCode != 61)
				throw new SshException(SshError.INVALID_MESSAGE, String.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", messageCode));

			this.requestCookie = parser.T();
		}

		public override void RC(SecurityPacket packet) {
			SecurityMessage.RC(packet, (byte)61);
			// The cookie comes after the code byte, matching the order the parsing constructor
			// expects.
			SecurityMessage.RC(packet, this.requestCookie, false);
		}

		public byte[] Cookie { get { return this.requestCookie; } }
	}

	/// <summary>
	/// Has no parsing constructor; it is built from a cookie and turned into a code-66 message by
	/// RC.
	/// </summary>
	internal class SetChannelResponse : SecurityMessage {
		private byte[] responseCookie;
		public SetChannelResponse(byte[] cookie) {
			this.responseCookie = cookie;
		}

		public override void RC(SecurityPacket packet) {
			SecurityMessage.RC(packet, (byte)66);
			SecurityMessage.RC(packet, this.responseCookie, false);
		}

		public byte[] Cookie { get { return this.responseCookie; } }
	}

	internal class SetChannel : SecurityMessage {
		private Object[] parameters;

		/// <summary>
		/// The mode comes from the caller, not from the packet, and decides how many values are
		/// taken after code 81.
		/// </summary>
		public SetChannel(byte[] data, int offset, int length, Encoding encoding, SecurityChannelMode mode) {
			SecurityPacketParser parser = new SecurityPacketParser(data, offset, length, encoding);


			byte messageCode = parser.N();
			if (messageCode != 81)
				throw new SshException(SshError.INVALID_MESSAGE, String.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", messageCode));

			// Both turn-off modes give an empty parameter array, initial key exchange gives one
			// element from the parser, and any other mode throws NotSupportedException.
			switch (mode) {
				case SecurityChannelMode.SERVER_TURN_OFF: // fall through
				case SecurityChannelMode.CLIENT_TURN_OFF:
					this.parameters = new object[0];
					break;
				case SecurityChannelMode.INITIAL_KEY_EXCHANGE:
					parameters = new object[1];
					this.parameters[0] = parser.Q();
					break;
				default:
					throw new NotSupportedException();
			}

		}
		public SetChannel() {
		}
		public object[] Parameters { get { return this.parameters; } }

		public override void RC(SecurityPacket packet) {
			SecurityMessage.RC(packet, (byte)81);
			SecurityMessage.RC(packet, this.parameters);
		}
	}


	/// <summary>
	/// Carries no fields: parsing only checks that the code is 82, and RC passes nothing after the
	/// code byte.
	/// </summary>
	internal class SetChannelResult : SecurityMessage {
		public SetChannelResult(byte[] data, int offset, int length, Encoding encoding) {
			SecurityPacketParser parser = new SecurityPacketParser(data, offset, length, encoding);

			byte messageCode = parser.N();
			if (messageCode != 82)
				throw new SshException(SshError.INVALID_MESSAGE, String.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", messageCode));
		}
		public SetChannelResult() {
		}

		public override void RC(SecurityPacket packet) {
			SecurityMessage.RC(packet, (byte)82);
		}
	}


	// ChannelOpen
	internal class ChannelOpen : SecurityMessage {
		private uint senderChannel;
		private uint initialWindowSize;
		private string channelType;
		private string additionalInfo;

		/// <summary>
		/// The additional info string is set to empty here so that RC passes a string after the
		/// channel type, where the parsing constructor expects one.
		/// </summary>
		public ChannelOpen(uint senderChannel, uint initialWindowSize, string channelType) {
			this.senderChannel = senderChannel;
			this.initialWindowSize = initialWindowSize;
			this.channelType = channelType;
			this.additionalInfo = "";
		}

		public ChannelOpen(byte[] data, int offset, int length, Encoding encoding) {
			SecurityPacketParser parser = new SecurityPacketParser(data, offset, length, encoding);

			byte messageCode = parser.N();
			if (messageCode != 92)
				throw new SshException(SshError.INVALID_MESSAGE, String.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", messageCode));

			this.senderChannel = parser.Q();
			this.initialWindowSize = parser.Q();
			this.channelType = parser.V();

			// Kept so that RC repeats it, although no property exposes it.
			this.additionalInfo = parser.V();
		}


		public override void RC(SecurityPacket packet) {
			SecurityMessage.RC(packet, (byte)92);

			SecurityMessage.RC(packet, this.senderChannel);
			SecurityMessage.RC(packet, this.initialWindowSize);

			SecurityMessage.RC(packet, this.channelType);
			SecurityMessage.RC(packet, this.additionalInfo);
		}

		public uint SenderChannel { get { return this.senderChannel; } }

		public uint InitialWindowSize { get { return this.initialWindowSize; } }

		public string ChannelType { get { return this.channelType; }  }
	}

	/// <summary>
	/// The parsed and built forms differ: parsing takes a fourth value from the packet, while
	/// building derives it from the window size.
	/// </summary>
	internal class ChannelOpenConfirmation : SecurityMessage {
		private uint senderChannel;
		private uint recipientChannel;
		private uint initialWindowSize;

		// messageLength
		private uint bsFromClientMessageBlock;

		public ChannelOpenConfirmation(byte[] data, int offset, int length, Encoding encoding) {
			SecurityPacketParser parser = new SecurityPacketParser(data, offset, length, encoding);

			byte messageCode = parser.N();
			if (messageCode != 91)
				throw new SshException(SshError.INVALID_MESSAGE, String.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", messageCode));

			this.senderChannel = parser.Q();
			this.recipientChannel = parser.Q();
			this.initialWindowSize = parser.Q();
			this.bsFromClientMessageBlock = parser.Q();
		}

		public ChannelOpenConfirmation(uint senderChannel, uint recipientChannel, uint initialWindowSize) {
			this.senderChannel = senderChannel;
			this.recipientChannel = recipientChannel;
			this.initialWindowSize = initialWindowSize;
			// The fourth value is the window size capped at 16384, so a window of 65536 gives
			// 16384 and a window of 8192 gives 8192.
			this.bsFromClientMessageBlock = Math.Min(initialWindowSize, 16384 );
		}
		public uint SenderChannel { get { return this.senderChannel; } }
		public uint RecipientChannel { get { return this.recipientChannel; } }
		public uint InitialWindowSize { get { return this.initialWindowSize; } }
		/// <summary>
		/// Clamps the unsigned value to int range, so a parsed 3000000000 reads as 2147483647
		/// rather than as a negative number after the cast.
		/// </summary>
		public int MaxMessageLength { get { if (this.bsFromClientMessageBlock <= int.MaxValue) return (int)this.bsFromClientMessageBlock; else return int.MaxValue; } }

		public override void RC(SecurityPacket packet) {
			SecurityMessage.RC(packet, (byte)91);
			SecurityMessage.RC(packet, this.senderChannel);
			SecurityMessage.RC(packet, this.recipientChannel);
			SecurityMessage.RC(packet, this.initialWindowSize);
			SecurityMessage.RC(packet, this.bsFromClientMessageBlock);
		}
	} // class ChannelOpenConfirmation



	internal class ChannelWindowAdjust : SecurityMessage {
		private uint senderChannel;
		private uint bytesToAdd;

		public ChannelWindowAdjust(uint senderChannel, uint bytesToAdd) {
			this.senderChannel = senderChannel;
			this.bytesToAdd = bytesToAdd;
		}

		public ChannelWindowAdjust(byte[] data, int offset, int length, Encoding encoding) {
			SecurityPacketParser parser = new SecurityPacketParser(data, offset, length, encoding);

			byte messageCode = parser.N();
			if (messageCode != 93)
				throw new SshException(SshError.INVALID_MESSAGE, String.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", messageCode));

			this.senderChannel = parser.Q();
			this.bytesToAdd = parser.Q();
		}

		public uint SenderChannel { get { return this.senderChannel; } }
		public uint BytesToAdd { get { return this.bytesToAdd; } }

		public override void RC(SecurityPacket packet) {
			SecurityMessage.RC(packet, (byte)93);
			SecurityMessage.RC(packet, this.senderChannel);
			SecurityMessage.RC(packet, this.bytesToAdd);
		}
	} // class ChannelWindowAdjust



	/// <summary>
	/// Covers the messages whose only field is a channel number; there is no parsing constructor.
	/// </summary>
	internal class ChannelStatusMessage : SecurityMessage {
		private SecurityMessages messageCode;
		private uint senderChannel;

		public ChannelStatusMessage(SecurityMessages messageCode, uint senderChannel) {
			// Only the five listed codes are accepted; any other SecurityMessages value throws
			// NotSupportedException before a field is set.
			switch (messageCode) {
				case SecurityMessages.CHANNEL_EOF: // fall through
				case SecurityMessages.CHANNEL_CLOSE:  // fall through
				case SecurityMessages.CHANNEL_FAILURE:  // fall through
				case SecurityMessages.CHANNEL_SUCCESS: // fall through
				case SecurityMessages.CHANNEL_OPEN_FAILURE:
					break;
				default:
					throw new NotSupportedException();
			}

			this.messageCode=messageCode;
			this.senderChannel=senderChannel;
		}

		public override void RC(SecurityPacket packet) {
			// The enum value itself serves as the code byte.
			SecurityMessage.RC(packet, (byte)this.messageCode);
			SecurityMessage.RC(packet, this.senderChannel);
		}
	}

	/// <summary>
	/// Describes a slice of a caller's buffer tied to a channel number.
	/// </summary>
	internal class ChannelData : SecurityMessage {
		private uint senderChannel;
		private byte[] data;
		private int offset;
		private int length;

		public ChannelData(uint senderChannel, byte[] data, int offset, int length) {
			this.senderChannel = senderChannel;
			// The buffer is kept by reference, not copied, so changes made to it before RC runs
			// show up in the slice RC passes on.
			this.data = data;
			this.offset = offset;
			this.length = length;
		}

		public override void RC(SecurityPacket packet) {
			SecurityMessage.RC(packet, (byte)94);
			SecurityMessage.RC(packet, this.senderChannel);
			// Only the offset and length range of the buffer is passed, not the whole array.
			SecurityMessage.RC(packet, this.data, this.offset, this.length, false);
		}

	}
}

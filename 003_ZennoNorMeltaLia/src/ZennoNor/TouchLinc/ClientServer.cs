/*
 * Sends one-shot TCP messages. Each Send connects to IP and Port over IPv4, writes a buffer whose
 * first byte tags the request type, then closes the socket. Connect swallows its own errors, so a
 * failed connection shows up only when the send is attempted.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace ZennoNor.TouchLinc
{
	public class ClientServer
	{
		Socket _clientSocket;
		IAsyncResult _result;
		public string IP { get; set; }
		public int Port { get; set; }

		/// <summary>
		/// The request type is prepended as the first byte, so bytes {0x10, 0x20} go out as {type,
		/// 0x10, 0x20}.
		/// </summary>
		public static void QuickSend(RequestType requestType, string ip, int port, byte[] bytes)
		{
			ClientServer cs = new ClientServer();
			cs.IP = ip;
			cs.Port = port;
			var b = new byte[bytes.Length + 1];
			b[0] = (byte)requestType;
			System.Array.Copy(bytes, 0, b, 1, bytes.Length);
			cs.Send(b);
		}
		public void Connect()
		{
			try
			{
				_clientSocket = new Socket(AddressFamily.InterNetwork,
				                           SocketType.Stream, ProtocolType.Tcp);
				var ip = IPAddress.Parse(IP);
				var ipEndPoint = new IPEndPoint(ip, Port);
				_clientSocket.Connect(ipEndPoint);
			} catch
			{
			}
		}
		public void DisConnect() {
			if(_clientSocket != null)
				_clientSocket.Close();
		}
		public void Send(string text)
		{
			Connect();
			// Every error is caught here, so a failed text send is silent to the caller.
			try {
				var b = Encoding.ASCII.GetBytes(text);
				var bytes = new byte[b.Length+1];
				// Text commands are always tagged Text, ahead of the ASCII bytes.
				bytes[0] = (byte)RequestType.Text;
				System.Array.Copy(b,0,bytes,1,b.Length);
				
				_clientSocket.Send(bytes);
				DisConnect();
			}
			catch
			{
				DisConnect();
			}
		}
		public void Send(byte[] bytes)
		{
			Connect();
			// Unlike the text overload, exceptions reach the caller, but finally still closes the
			// socket.
			try {
				_clientSocket.Send(bytes);
			}
			finally {
				DisConnect();
			}
		}
		void CallBack(object state)
		{
			var so = state as Socket;
			if(so != null && _result != null)
				so.EndSend(_result);
			DisConnect();
		}
		
		/// <summary>
		/// A single Receive call reads at most 1024 bytes as UTF-8, and it returns null on any
		/// error.
		/// </summary>
		public string ReceiveString()
		{
			try {
				var bytes = new byte[1024];
				int receivedBytes = _clientSocket.Receive(bytes);
				return Encoding.UTF8.GetString(bytes,0,receivedBytes);
			} catch
			{
				return null;
			}
		}
		
		public void Close()
		{
			if(_clientSocket != null)
				_clientSocket.Close();
		}
	}

}

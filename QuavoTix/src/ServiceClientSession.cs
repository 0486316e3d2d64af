/*
 * Talks to a licensing service over one TCP connection. The constructor parses host and port, Open
 * connects, and RequestLicense and ReleaseLicense each send one message on that socket. Close
 * tears the socket down. Request and release use the socket unchecked, so Open must have returned
 * true first.
 */
using System;
using System.Net;
using System.Net.Sockets;
using GalvaVik.Common;

namespace QuavoTix
{
	internal class ServiceClientSession : ClientSession
	{
		private Socket _mainSocket;
		private string _host = "";
		private int _port = 80;

		public ServiceClientSession(string sessionID, string customerID, string customerCode, string licensingServer) :
			base(sessionID, customerID, customerCode, licensingServer)
		{
			// Splits at the first colon, so "licsrv:8080" gives host licsrv and port 8080. With no
			// colon, or a leading one, the whole string is the host and the port stays 80. A
			// non-numeric port makes Convert.ToInt32 throw.
			int portPos = licensingServer.IndexOf(':');
			if (portPos > 0)
			{
				_host = licensingServer.Substring(0, portPos);
				_port = Convert.ToInt32(licensingServer.Substring(portPos + 1));
			}
			else
			{
				_host = licensingServer;
			}
		}

		public override bool Open()
		{
			try
			{
				//create a socket
				_mainSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

				// Only the first resolved address is tried. An empty address list or any exception
				// from DNS or Connect ends in false.
				IPHostEntry hostInfo= Dns.GetHostEntry(_host);
				if (hostInfo != null && hostInfo.AddressList.Length > 0)
				{
					//connect to it
					EndPoint ep = new IPEndPoint(hostInfo.AddressList[0], _port);
					_mainSocket.Connect(ep);
					return true;
				}
			}
			catch (Exception) { }
			return false;
		}

		public override LicenseData RequestLicense()
		{
			LicenseRequestMessage request = new LicenseRequestMessage(_sessionID, LicensingHelper.GetHD());
			_mainSocket.Send(MessageWrapper.ToBytes(request), SocketFlags.None);

			byte[] buf = new byte[MessageWrapper.MessageBufferSize];
			_mainSocket.Receive(buf);
			BaseMessage result = MessageWrapper.FromBytes(buf);
			// Only a LICENSEGIVEN reply that is a LicenseGivenMessage yields a license. Refusals
			// and any other type give null.
			switch (result.MessageType)
			{
				case EMessageType.LICENSEGIVEN:
					LicenseGivenMessage givenMessage = result as LicenseGivenMessage;
					if (givenMessage == null)
						return null;
					return new LicenseData(givenMessage.ValidityDate, true, givenMessage.AllowLevels);
				case EMessageType.LICENSEREFUSED:
					return null;
			}

			return null;
		}

		public override void ReleaseLicense()
		{
			LicenseReleaseMessage request = new LicenseReleaseMessage(_sessionID, LicensingHelper.GetHD());
			_mainSocket.Send(MessageWrapper.ToBytes(request), SocketFlags.None);
		}

		public override void Close()
		{
			if (_mainSocket != null)
			{
				// Shutdown is skipped on an unconnected socket, such as after a failed Open.
				// Nulling the field makes a second Close do nothing.
				if (_mainSocket.Connected)
					_mainSocket.Shutdown(SocketShutdown.Both);
				_mainSocket.Close();
				_mainSocket = null;
			}
		}
	}
}

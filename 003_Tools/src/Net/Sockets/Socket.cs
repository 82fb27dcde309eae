/*
 * Derives a socket from System.Net.Sockets.Socket and adds three things: a TranslateException
 * flag, Connect overloads that pass their arguments unchanged to the base socket, and a private
 * helper that turns a SocketException into message text. The flag is kept in a plain field and
 * exposed through its property.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Tools.Net.Sockets
{
    public class Socket : System.Net.Sockets.Socket
    {
        /// <summary>
        /// False until TranslateException is set.
        /// </summary>
        private bool translateException = false;
        public Socket(SocketInformation socketInformation) : 
            base(socketInformation)
        {
            throw new Exception("Class Tools.Net.Sockets.Socket is not implement.");
        }

        public Socket(AddressFamily addressFamily, SocketType socketType, ProtocolType protocolType) :
            base(addressFamily, socketType, protocolType)
        {
            throw new Exception("Class Tools.Net.Sockets.Socket is not implement.");
        }

        public bool TranslateException
        {
            get
            {
                return translateException;
            }
            set
            {
                translateException = value;
            }
        }

        #region Connect

        /// <summary>
        /// Declared with new, not override: these overloads run only when the call is made through
        /// a reference typed as this class. A reference typed as System.Net.Sockets.Socket reaches
        /// the base method directly. Each overload passes its arguments straight through, so errors
        /// from the base Connect, such as a SocketException, reach the caller unchanged.
        /// </summary>
        public new void Connect(EndPoint remoteEP)
        {
            base.Connect(remoteEP);
        }

        /// <summary>
        /// The base method resolves the host name to addresses before it connects to the given
        /// port.
        /// </summary>
        public new void Connect(string host, int port)
        {
            base.Connect(host, port);
        }

        /// <summary>
        /// Connects to the one address on the given port through the base method.
        /// </summary>
        public new void Connect(IPAddress ipAddress, int port)
        {
            base.Connect(ipAddress, port);
        }

        /// <summary>
        /// A failed connect to every address leaves the socket unconnected and raises the error
        /// to the caller.
        /// </summary>
        public new void Connect(IPAddress[] ipAddresses, int port)
        {
            base.Connect(ipAddresses, port);
        }

        #endregion

        
        /// <summary>
        /// Returns an empty string for each SocketError value named in the cases, Success among
        /// them. Any other code returns the exception's own Message, so the result depends only on
        /// SocketErrorCode.
        /// </summary>
        private string GetErrorText(SocketException ex)
        {
            switch (ex.SocketErrorCode)
            {
                case SocketError.AccessDenied:
                case SocketError.AddressAlreadyInUse:
                case SocketError.AddressFamilyNotSupported:
                case SocketError.AddressNotAvailable:
                case SocketError.AlreadyInProgress:
                case SocketError.ConnectionAborted:
                case SocketError.ConnectionRefused:
                case SocketError.ConnectionReset:
                case SocketError.Disconnecting:
                case SocketError.DestinationAddressRequired:
                case SocketError.Fault:
                case SocketError.HostDown:
                case SocketError.HostNotFound:
                case SocketError.HostUnreachable:
                case SocketError.InProgress:
                case SocketError.Interrupted:
                case SocketError.InvalidArgument:
                case SocketError.IOPending:
                case SocketError.IsConnected:
                case SocketError.MessageSize:
                case SocketError.NetworkDown:
                case SocketError.NetworkReset:
                case SocketError.NetworkUnreachable:
                case SocketError.NoBufferSpaceAvailable:
                case SocketError.NoData:
                case SocketError.NoRecovery:
                case SocketError.NotConnected:
                case SocketError.NotInitialized:
                case SocketError.NotSocket:
                case SocketError.OperationAborted:
                case SocketError.OperationNotSupported:
                case SocketError.ProcessLimit:
                case SocketError.ProtocolFamilyNotSupported:
                case SocketError.ProtocolNotSupported:
                case SocketError.ProtocolOption:
                case SocketError.ProtocolType:
                case SocketError.Shutdown:
                case SocketError.SocketError:
                case SocketError.SocketNotSupported:
                case SocketError.Success:
                case SocketError.SystemNotReady:
                case SocketError.TimedOut:
                case SocketError.TooManyOpenSockets:
                case SocketError.TryAgain:
                case SocketError.TypeNotFound:
                case SocketError.VersionNotSupported:
                case SocketError.WouldBlock:
                    // All listed codes share this result, so only a code not named above reaches
                    // the default branch.
                    return "";
                default:
                    return ex.Message;
            }
        }
    }
}

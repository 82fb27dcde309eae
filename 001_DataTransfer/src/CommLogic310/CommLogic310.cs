using System.Windows.Forms;
using System.IO.Ports;
using System.Net.Sockets;

namespace CommLogic310
{
	/// <summary>
	/// Typy komunikácie.
	/// </summary>
	enum CommunicationType
	{
		/// <summary>
		/// Komunikácia prostredníctvom sériového portu.
		/// </summary>
		SerialPort = 0,
		/// <summary>
		/// Komunikácia prostredníctvom TCP/IP.
		/// </summary>
		TcpIp = 1,
		/// <summary>
		/// Iné meno pre <see cref="SerialPort"/>.
		/// </summary>
		RS232 = SerialPort
	}

	/// <summary>
	/// Verzia protokolu.
	/// </summary>
	public enum ProtokolVersion
	{
		/// <summary>
		/// Povodný protokol.
		/// </summary>
		Version0,
		/// <summary>
		/// Rozšírený protokol.
		/// </summary>
		Version1
	}

	/// <summary>
	/// Smer prechodu kontrolného bodu.
	/// </summary>
	public enum Direction
	{
		/// <summary>
		/// Do
		/// </summary>
		Into = 1,
		/// <summary>
		/// Z
		/// </summary>
		OutOf = 2,
		/// <summary>
		/// Nedefinovaný
		/// </summary>
		Undefined = 3
	}
}

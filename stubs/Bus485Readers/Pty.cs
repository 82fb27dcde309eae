// Stand-in for the serial line of the RS-485 bus: a Linux pseudo-terminal pair opened through libc
// (posix_openpt); the program opens the slave side as its serial port, the readers sit on the master.
using System;
using System.Runtime.InteropServices;

namespace Stubs.Bus485Readers
{
    /// <summary>
    /// A pseudo-terminal in raw mode. The slave side is held open here too, so the master does not
    /// report a hang-up while the program closes and reopens its port between commands.
    /// </summary>
    public sealed class Pty : IDisposable
    {
        const int O_RDWR = 2, O_NOCTTY = 0x100, POLLIN = 1, TCSANOW = 0;

        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)] static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)] static extern int unlockpt(int fd);
        [DllImport("libc", SetLastError = true)] static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern int poll(PollFd[] fds, uint nfds, int timeout);
        [DllImport("libc", SetLastError = true)] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc", SetLastError = true)] static extern int tcsetattr(int fd, int action, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
        [DllImport("libc", SetLastError = true)] static extern int symlink(string target, string linkPath);

        /// <summary>Makes linkPath a symbolic link to the slave side.</summary>
        public void Link(string linkPath)
        {
            if (symlink(SlavePath, linkPath) != 0)
                throw new InvalidOperationException("symlink failed: errno " + Marshal.GetLastWin32Error());
        }

        [StructLayout(LayoutKind.Sequential)]
        struct PollFd { public int fd; public short events; public short revents; }

        readonly int master;
        readonly int slave;

        public Pty()
        {
            master = posix_openpt(O_RDWR | O_NOCTTY);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
                throw new InvalidOperationException("posix_openpt failed: errno " + Marshal.GetLastWin32Error());
            SlavePath = Marshal.PtrToStringAnsi(ptsname(master));
            slave = open(SlavePath, O_RDWR | O_NOCTTY);
            byte[] termios = new byte[256];
            if (slave < 0 || tcgetattr(slave, termios) != 0)
                throw new InvalidOperationException("cannot open " + SlavePath);
            cfmakeraw(termios);
            tcsetattr(slave, TCSANOW, termios);
        }

        /// <summary>Path of the slave side (/dev/pts/N), the program's serial port.</summary>
        public string SlavePath { get; private set; }

        /// <summary>Reads what the program wrote; returns 0 bytes when nothing came within timeoutMs.</summary>
        public int Read(byte[] buffer, int timeoutMs)
        {
            PollFd[] fds = { new PollFd { fd = master, events = POLLIN } };
            if (poll(fds, 1, timeoutMs) <= 0 || (fds[0].revents & POLLIN) == 0)
                return 0;
            long n = (long)read(master, buffer, (IntPtr)buffer.Length);
            return n > 0 ? (int)n : 0;
        }

        public void Write(byte[] data)
        {
            write(master, data, (IntPtr)data.Length);
        }

        public void Dispose()
        {
            close(slave);
            close(master);
        }
    }
}

// Stand-in for the maker's BGMProtocol library (not served by any registry). The music players
// are host programs: PlayerFind finds a running one by its process and reports its window handle
// and title; the lyric readers and BGMJsonRPC are plain stand-ins that read no lyric and serve
// nothing.
using System;
using System.Diagnostics;

namespace BGMProtocol
{
    /// <summary>
    /// Reads the current lyric of one player; this stand-in reads none.
    /// </summary>
    public class BGMProtocol
    {
        protected int processId;
        protected string musicTitle;

        public void SetProcess(int processId)
        {
            this.processId = processId;
        }

        public void SetMusicTitle(string musicTitle)
        {
            this.musicTitle = musicTitle;
        }

        /// <summary>
        /// Returns the current lyric and sets its translation, the song's length and the position
        /// in milliseconds; no lyric is read here, so it returns "" and leaves them as they are.
        /// </summary>
        public virtual string GetLyricNow(ref string translation, ref double max, ref double now)
        {
            return "";
        }
    }

    public class Kugoo : BGMProtocol
    {
    }

    public class Cloudmusic : BGMProtocol
    {
    }

    public class QQMusic : BGMProtocol
    {
    }

    /// <summary>
    /// Finds the first running supported player that has a main window.
    /// </summary>
    public class PlayerFind
    {
        private static readonly string[][] players =
        {
            new[] { "KuGou", "酷狗音乐" },
            new[] { "cloudmusic", "网易云音乐" },
            new[] { "QQMusic", "QQ音乐" }
        };

        private Process Find(out string type)
        {
            foreach (string[] player in players)
            {
                foreach (Process process in Process.GetProcessesByName(player[0]))
                {
                    if (process.MainWindowHandle != IntPtr.Zero)
                    {
                        type = player[1];
                        return process;
                    }
                }
            }
            type = "";
            return null;
        }

        public IntPtr findHander()
        {
            string type;
            Process process = Find(out type);
            return process == null ? IntPtr.Zero : process.MainWindowHandle;
        }

        public string getMusicType()
        {
            string type;
            Find(out type);
            return type;
        }

        public string findTitle()
        {
            string type;
            Process process = Find(out type);
            return process == null ? "" : process.MainWindowTitle;
        }

        /// <summary>
        /// The song's length; not read from the player here, so empty.
        /// </summary>
        public string getLength()
        {
            return "";
        }

        /// <summary>
        /// The play position; not read from the player here, so empty.
        /// </summary>
        public string getPosition()
        {
            return "";
        }
    }

    /// <summary>
    /// The JSON-RPC service for the console; serves nothing here.
    /// </summary>
    public class BGMJsonRPC
    {
        public void main(System.Windows.Window window)
        {
        }
    }
}

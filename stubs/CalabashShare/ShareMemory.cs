// Stand-in for the maker's CalabashShare library (not served by any registry): named shared
// memory between this console and the overlay in the streaming program.
//
// Layout of a block that the Send methods write:
//   bytes 0-3  Int32, counts the sends, so that the reader sees each new one
//   bytes 4-7  Int32, length of the payload in bytes
//   bytes 8-   payload: UTF-8 text (text content, or a text setting as JSON), or a 4-byte Int32
// Write and Read address the block from its start, with no header. With lockBlock set, a send
// holds the named mutex "<block name>.lock" while it writes.
using System;
using System.Collections.Generic;
using System.IO.MemoryMappedFiles;
using System.Text;
using System.Threading;
using CalabashFont;

namespace CalabashShare
{
    public class ShareMemory
    {
        private string name;
        private MemoryMappedFile file;
        private MemoryMappedViewAccessor view;

        /// <summary>
        /// Opens, or makes, the block named name + suffix of size bytes; 0 on success, -1 on
        /// failure.
        /// </summary>
        public int Init(string name, int size, string suffix)
        {
            try
            {
                this.name = name + suffix;
                file = MemoryMappedFile.CreateOrOpen(this.name, size);
                view = file.CreateViewAccessor(0, size);
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public int Write(byte[] data, int address, int length)
        {
            view.WriteArray(address, data, 0, length);
            return 0;
        }

        public int Read(ref byte[] data, int address, int length)
        {
            view.ReadArray(address, data, 0, length);
            return 0;
        }

        public void Close()
        {
            if (view != null)
            {
                view.Dispose();
            }
            if (file != null)
            {
                file.Dispose();
            }
            view = null;
            file = null;
        }

        public void SendTextContent(string text, bool lockBlock)
        {
            Send(Encoding.UTF8.GetBytes(text), lockBlock);
        }

        public void SendTextSetting(ShareTextSettingModel setting, bool lockBlock)
        {
            SendTextContent(setting.json, lockBlock);
        }

        public void SendIntContent(int value, bool lockBlock)
        {
            Send(BitConverter.GetBytes(value), lockBlock);
        }

        private void Send(byte[] payload, bool lockBlock)
        {
            using (Mutex mutex = new Mutex(false, name + ".lock"))
            {
                if (lockBlock)
                {
                    mutex.WaitOne();
                }
                try
                {
                    int length = Math.Min(payload.Length, (int)view.Capacity - 8);
                    view.Write(4, length);
                    view.WriteArray(8, payload, 0, length);
                    view.Write(0, view.ReadInt32(0) + 1);
                }
                finally
                {
                    if (lockBlock)
                    {
                        mutex.ReleaseMutex();
                    }
                }
            }
        }
    }

    public class ShareBLL
    {
        public enum Category
        {
            文本内容,
            文本设置
        }

        /// <summary>
        /// The block "Calabash" + category + name, so content and settings of one source stay
        /// apart; null when it can't be opened.
        /// </summary>
        public static ShareMemory GenerateShareMemory(Category category, string name, int size)
        {
            ShareMemory shareMemory = new ShareMemory();
            if (shareMemory.Init("Calabash" + category, size, name) < 0)
            {
                shareMemory.Close();
                return null;
            }
            return shareMemory;
        }
    }

    /// <summary>
    /// What the overlay receives of a font setting: its fields as JSON.
    /// </summary>
    public class ShareTextSettingModel
    {
        public string json;

        public ShareTextSettingModel(FontSetting fontSetting)
        {
            json = fontSetting.ToJson();
        }
    }

    /// <summary>
    /// An OBS scene and the BGM sources added to it.
    /// </summary>
    public class OBSSceneInfo
    {
        public class OBSPluginInfo
        {
            public enum OBSPluginType
            {
                BGM歌词,
                BGM翻译
            }

            public string pluginGuid;
            public OBSPluginType pluginType;
        }

        public string sceneGuid;
        public List<OBSPluginInfo> pluginInfoList = new List<OBSPluginInfo>();

        /// <summary>
        /// Records the plugin under its scene, adding the scene, or making the list, when missing;
        /// a plugin already recorded takes the new type.
        /// </summary>
        public static void AddPluginGuid(ref List<OBSSceneInfo> list, string sceneGuid, string pluginGuid, OBSPluginInfo.OBSPluginType type)
        {
            if (list == null)
            {
                list = new List<OBSSceneInfo>();
            }
            OBSSceneInfo scene = list.Find(s => s.sceneGuid == sceneGuid);
            if (scene == null)
            {
                scene = new OBSSceneInfo();
                scene.sceneGuid = sceneGuid;
                list.Add(scene);
            }
            OBSPluginInfo plugin = scene.pluginInfoList.Find(p => p.pluginGuid == pluginGuid);
            if (plugin == null)
            {
                plugin = new OBSPluginInfo();
                plugin.pluginGuid = pluginGuid;
                scene.pluginInfoList.Add(plugin);
            }
            plugin.pluginType = type;
        }
    }
}

//=============================================================================
//BGM相关配置类
//-----------------------------------------------------------------------------
namespace BGM.Conf
{
    class BGMConfig
    {
        public BGMConfig() { }

        internal enum ObsVersion
        {
            obs = 1,
            /// <summary>
            /// This is implicitly 2 because it follows obs = 1. Inserting a member above it shifts
            /// its value.
            /// </summary>
            obss
        }

    }//end of class BGMConfig
}//end of namespace BGM.Conf

/*
 * Reads the export folder from the FilePath element of UserSetting.xml beside the add-in assembly,
 * falling back to an empty string when that element is absent, and reports whether the folder
 * exists; Directory.Exists gives false for the empty string.
 */
using System.IO;
using System.Xml.Linq;

namespace WelviVio.DataModule
{
    /// <summary>
    /// 用户设置,保存在插件目录下的UserSetting.xml中
    /// </summary>
    public class UserSetting
    {
        /// <summary>读取用户设置</summary>
        public UserSetting()
        {
            string settingFile = Path.Combine(Path.GetDirectoryName(typeof(UserSetting).Assembly.Location), "UserSetting.xml");
            FilePath = (string)XDocument.Load(settingFile).Root.Element("FilePath") ?? "";
        }

        /// <summary>导出目录</summary>
        public string FilePath { get; private set; }

        /// <summary>目录已设置并且存在</summary>
        public bool GetFilePathStatus()
        {
            return Directory.Exists(FilePath);
        }
    }
}

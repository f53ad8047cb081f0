/*
 * Stores one ColumnConfigItem as JSON in a fixed file inside a MelriVia folder under the user's
 * application data folder. The constructor creates that folder when needed and builds sConfigPath,
 * which LoadConfig and SaveConfig both use. LoadConfig returns null when the file is absent, so
 * callers must handle a missing config. Both methods wrap any failure in a new Exception whose
 * message prefixes the original one and which keeps it as the inner exception.
 */
using System;
using System.Text;
using System.IO;
using Newtonsoft.Json;

namespace MelriVia.Config
{
    public class ColumnConfigManager
    {
        public static string sConfigFileName = "columnConfig.json";
        /// <summary>
        /// Static, so the folder path is computed once per process and shared by every manager.
        /// </summary>
        private static string sFileSavePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MelriVia");

        /// <summary>
        /// 配置文件路径
        /// </summary>
        public string sConfigPath;

        /// <summary>
        /// 新建配置管理器
        /// </summary>
        public ColumnConfigManager()
        {
            sConfigPath = "";
            if (!Directory.Exists(sFileSavePath))
            {
                Directory.CreateDirectory(sFileSavePath);
            }
            sConfigPath = Path.Combine(sFileSavePath, sConfigFileName);
        }

        /// <summary>
        /// 读取配置
        /// </summary>
        /// <returns>配置库对象</returns>
        public ColumnConfigItem LoadConfig()
        {
            FileStream stream = null;
            try
            {
                if (File.Exists(sConfigPath))
                {
                    string configJson = "";
                    using (StreamReader sr = new StreamReader(sConfigPath, Encoding.UTF8))
                    {
                        string line = null;
                        // ReadLine drops line endings and the lines are joined with nothing
                        // between them; JSON needs no whitespace between tokens, so the text still
                        // parses.
                        while ((line = sr.ReadLine()) != null)
                        {
                            configJson = configJson + line;
                        }
                    }
                    // An empty file gives an empty string, which deserializes to null, the same
                    // result as a missing file.
                    return JsonConvert.DeserializeObject<ColumnConfigItem>(configJson);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("读取配置失败：" + ex.Message, ex);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        /// <param name="config">配置库对象</param>
        /// <returns>保存成功返回 true，失败时抛出异常</returns>
        public bool SaveConfig(ColumnConfigItem config)
        {
            try
            {
                string configJson = JsonConvert.SerializeObject(config);
                if (File.Exists(sConfigPath))
                {
                    File.Delete(sConfigPath);
                }
                // CreateText writes UTF-8, which matches the UTF-8 reader in LoadConfig.
                using (TextWriter tWriter = File.CreateText(sConfigPath))
                {
                    tWriter.Write(configJson);
                }
                // Only true is ever returned; a failure reaches the caller as an exception, not as
                // false.
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("保存配置失败：" + ex.Message, ex);

            }
        }
    }
}

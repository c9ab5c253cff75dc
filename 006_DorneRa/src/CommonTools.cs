using System;
using System.Collections.Generic;
using System.IO;

namespace DorneRa
{
    public static class CommonTools
    {
        /// <summary>
        /// 规则文件所在目录（插件目录），带末尾分隔符
        /// </summary>
        public static string GetInstallationPath()
        {
            return Path.GetDirectoryName(typeof(CommonTools).Assembly.Location) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// 逐项深拷贝
        /// </summary>
        public static List<T> Clone<T>(List<T> list) where T : ICloneable
        {
            if (null == list)
                return null;

            List<T> copy = new List<T>(list.Count);
            foreach (T item in list)
                copy.Add((T)item.Clone());
            return copy;
        }
    }
}

namespace DorneRa.c3d
{
}

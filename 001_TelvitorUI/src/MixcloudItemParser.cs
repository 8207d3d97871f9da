using System;
using Telvitor.Parser;

namespace Telvitor.UI
{
    public class MixcloudItemParser
    {
        public void Add(frmMain mainForm, MixcloudParser parser)
        {
            throw new NotImplementedException("issue [fbmc]");
        }
    }
}

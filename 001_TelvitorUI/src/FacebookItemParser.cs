using System;
using Telvitor.Parser;

namespace Telvitor.UI
{
    public class FacebookItemParser
    {
        public void Add(frmMain mainForm, FacebookParser parser)
        {
            throw new NotImplementedException("issue [fbmc]");
        }
    }
}

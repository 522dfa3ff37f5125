/*
 * Runs D2F.Tests.Test for each resource table with the console captured in a buffer, and passes
 * only if the printed report starts with "No missing tokens".
 */
using System;
using System.IO;
using Xunit;

namespace Viewer.Tests.Base
{
    public class D2FTests
    {
        [Theory]
        [InlineData("D2F.Common")]
        [InlineData("D2F.Connection")]
        [InlineData("D2F.Tunnel")]
        [InlineData("D2F.Viewer")]
        public void EveryResourceKeyHasAValue(string type)
        {
            var output = new StringWriter();
            var saved = Console.Out;
            Console.SetOut(output);
            try { D2F.Tests.Test(type); }
            finally { Console.SetOut(saved); }
            Assert.StartsWith("No missing tokens", output.ToString());
        }
    }
}

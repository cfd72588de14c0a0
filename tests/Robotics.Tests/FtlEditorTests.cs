using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using _3S.ElreVia.Controls.Controls;
using Xunit;
using Zallevia.Robotics;

namespace Robotics.Tests
{
    public class FtlEditorTests
    {
        private class Tokens : ITokenHandler
        {
            public readonly List<(byte Id, string Text)> List = new List<(byte, string)>();
            public string Line;

            public void HandleToken(byte id, int offset, int length, Graphics graphics, object tag)
            {
                if (id != Token.END && id != FTLTokenMarker.WHITESPACE)
                    List.Add((id, Line.Substring(offset, length)));
            }
        }

        private static List<(byte Id, string Text)> Mark(string line)
        {
            var tokens = new Tokens { Line = line };
            new FTLTokenMarker().MarkTokens(null, null, tokens, 0, line, null, out _);
            return tokens.List;
        }

        [Fact]
        public void ColoursKeywordsCommandsStringsAndComments()
        {
            var tokens = Mark("IF a THEN SetInfo(\"x\") // done");

            Assert.Contains((FTLTokenMarker.KEYWORD, "IF"), tokens);
            Assert.Contains((FTLTokenMarker.FTL_COMMAND, "SetInfo"), tokens);
            Assert.Contains((FTLTokenMarker.STRING, "\"x\""), tokens);
            Assert.Contains((FTLTokenMarker.COMMENT, "// done"), tokens);
        }

        [Fact]
        public void NumbersEndWhereTheLineEnds()
        {
            Assert.Contains((FTLTokenMarker.INTEGER, "5"), Mark("WaitTime(5)"));
            Assert.Contains((FTLTokenMarker.INTEGER, "16#FF"), Mark("x := 16#FF"));
        }

        [Fact]
        public void FindsTheMatchingBracket()
        {
            var editor = new SynEdControl { Text = "WaitTime(a)" };
            editor.Buffer.TokenMarker = new FTLTokenMarker();

            new FTLTokenMarker().FindMatchingBracket(editor, 0, 8, false, out int offset, out int length);

            Assert.Equal((10, 1), (offset, length));
        }

        [Fact]
        public void ParsesTheVariableNamesOfADeclaration()
        {
            var names = new FTLTokenParser().GetParsedVariables("a : DINT;\n// b : BOOL;\npos : CARTPOS;");

            Assert.Equal(new[] { "a", "pos" }, names);
        }

        [Fact]
        public void ParsesAOneLineDeclaration()
        {
            Assert.Equal(new[] { "a" }, new FTLTokenParser().GetParsedVariables("a : DINT;"));
        }
    }
}

/*
 * Exercises the generated Lua lexer, parser and listener on small sources. The walk test records
 * every listener call through a DispatchProxy. The precedence test rebuilds each expression tree
 * as a fully bracketed string, and the lexer test compares the symbolic token names it reads.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Antlr4.Runtime;
using Antlr4.Runtime.Tree;
using Xunit;

namespace LuaConsole.Tests
{
    /// <summary>
    /// Records each call that the walker makes on an IStandardLuaListener,
    /// with the text of the node it hands on.
    /// </summary>
    public class RecordingListener : DispatchProxy
    {
        /// <summary>
        /// Each entry is the listener method name, a space, then the node text, so splitting on the
        /// first space recovers the method name.
        /// </summary>
        public readonly List<string> Calls = new List<string>();

        protected override object Invoke(MethodInfo method, object[] args)
        {
            // The node is always the first argument, and the listener methods return void, so null
            // is returned.
            Calls.Add(method.Name + " " + ((IParseTree)args[0]).GetText());
            return null;
        }
    }

    public class StandardLuaTests
    {
        private static StandardLuaParser Parser(string source)
        {
            return new StandardLuaParser(new CommonTokenStream(new StandardLuaLexer(new AntlrInputStream(source))));
        }

        [Fact]
        public void WalkFiresEnterAndExitOfEveryRule()
        {
            var parser = Parser("function a.b(x, ...) ::top:: t.k, u = {1; y = 's'}, f(x) end\n" +
                "g:h{} return not 1 ^ 2 * 3 + 4 .. 5 | 6 < 7 and 8 or 9, function() end");
            var chunk = parser.chunk();
            // Create returns a proxy that implements the interface; it is cast through object to
            // reach the recording type's list.
            var listener = DispatchProxy.Create<IStandardLuaListener, RecordingListener>();
            ParseTreeWalker.Default.Walk(listener, chunk);
            var calls = ((RecordingListener)(object)listener).Calls;

            Assert.Equal(0, parser.NumberOfSyntaxErrors);
            var fired = calls.Select(call => call.Split(' ')[0]);
            // The set difference is empty only when every method declared on the interface fired
            // at least once during the walk.
            Assert.Empty(typeof(IStandardLuaListener).GetMethods().Select(method => method.Name).Except(fired));
            Assert.Contains("EnterFuncname a.b", calls);
            Assert.Contains("ExitFunctioncall g:h{}", calls);
            Assert.Contains("EnterString 's'", calls);
        }

        [Fact]
        public void BadSourceIsReportedAsSyntaxErrors()
        {
            var parser = Parser("x = = 1\nif x then");
            parser.chunk();
            // Both the doubled '=' and the unterminated 'if' must each count as one error.
            Assert.Equal(2, parser.NumberOfSyntaxErrors);
        }

        [Theory]
        [InlineData("1 or 2 and 3", "(1 or (2 and 3))")]
        [InlineData("1 and 2 < 3", "(1 and (2 < 3))")]
        [InlineData("1 < 2 | 3", "(1 < (2 | 3))")]
        [InlineData("1 << 2 ~ 3", "((1 << 2) ~ 3)")]
        [InlineData("1 | 2 .. 3", "(1 | (2 .. 3))")]
        [InlineData("1 .. 2 .. 3", "(1 .. (2 .. 3))")]
        [InlineData("1 .. 2 + 3", "(1 .. (2 + 3))")]
        [InlineData("1 - 2 - 3", "((1 - 2) - 3)")]
        [InlineData("1 + 2 // 3", "(1 + (2 // 3))")]
        [InlineData("-1 * 2", "((- 1) * 2)")]
        [InlineData("-2 ^ 2", "(- (2 ^ 2))")]
        [InlineData("2 ^ 3 ^ 2", "(2 ^ (3 ^ 2))")]
        public void OperatorsFollowPrecedenceAndAssociativity(string source, string expected)
        {
            var chunk = Parser("return " + source).chunk();
            Assert.Equal(expected, Group(chunk.block().retstat().explist().exp(0)));
        }

        private static string Group(StandardLuaParser.ExpContext exp)
        {
            // Nested expressions are bracketed recursively. For "1 - 2 - 3" the left child (1 - 2)
            // becomes "(1 - 2)", giving "((1 - 2) - 3)".
            var parts = exp.children.Select(child => child is StandardLuaParser.ExpContext inner ? Group(inner) : child.GetText());
            // A single-child expression such as a literal returns its bare text, so leaves get no
            // brackets.
            return exp.ChildCount > 1 ? "(" + string.Join(" ", parts) + ")" : exp.GetText();
        }

        [Theory]
        [InlineData("[==[ a ]] ]=] ]==] x", "LONGSTRING NAME")]
        [InlineData("--[=[ a ]] \n ]=] x --[[ b ]] y --[ c\n z", "NAME NAME NAME")]
        [InlineData("42 0xff 3. .5 1e-2 0xA.8 0x1p4", "INT HEX FLOAT FLOAT FLOAT HEX_FLOAT HEX_FLOAT")]
        public void LexerReadsLongBracketsCommentsAndNumbers(string source, string expected)
        {
            var lexer = new StandardLuaLexer(new AntlrInputStream(source));
            // Comments and whitespace yield no tokens here, as the expected names show.
            var types = lexer.GetAllTokens().Select(token => lexer.Vocabulary.GetSymbolicName(token.Type));
            Assert.Equal(expected, string.Join(" ", types));
        }
    }
}

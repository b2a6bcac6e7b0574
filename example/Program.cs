using System;
using System.IO;
using Antlr4.Runtime;
using Antlr4.Runtime.Tree;

namespace Example
{
    /// <summary>
    /// Parses a Lua file and prints its function statements and calls,
    /// or exits 1 when the parser reports syntax errors.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var tokens = new CommonTokenStream(new StandardLuaLexer(new AntlrInputStream(File.ReadAllText(args[0]))));
            var parser = new StandardLuaParser(tokens);
            var chunk = parser.chunk();
            if (parser.NumberOfSyntaxErrors > 0)
            {
                return 1;
            }
            ParseTreeWalker.Default.Walk(new Printer(tokens), chunk);
            return 0;
        }
    }

    /// <summary>
    /// Prints each `function NAME` statement and each function call.
    /// </summary>
    public class Printer : StandardLuaBaseListener
    {
        private readonly ITokenStream tokens;

        public Printer(ITokenStream tokens)
        {
            this.tokens = tokens;
        }

        public override void EnterStat(StandardLuaParser.StatContext context)
        {
            if (context.funcname() != null)
            {
                Console.WriteLine($"{context.Start.Line}: function {context.funcname().GetText()}");
            }
        }

        /// <summary>
        /// Each argument list ends a call that starts where the
        /// functioncall, prefixexp or var holding it starts.
        /// </summary>
        public override void EnterNameAndArgs(StandardLuaParser.NameAndArgsContext context)
        {
            var call = context.Parent is StandardLuaParser.VarSuffixContext ? context.Parent.Parent : context.Parent;
            var start = ((ParserRuleContext)call).Start;
            Console.WriteLine($"{start.Line}: call {tokens.GetText(start, context.Stop)}");
        }
    }
}

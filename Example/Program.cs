/*
 * Runs one term through both parsers and prints the F# tree and value, then the C# parser's error
 * state and, only when parsing succeeded, its value and calculation error at the given x.
 */
using System;
using System.Globalization;

namespace Example
{
    public static class Program
    {
        // Parses the term with both parts and prints what they compute
        // Usage: dotnet run --project Example -- "<term>" <x>
        public static void Main(string[] args)
        {
            // Invariant culture makes x read with a dot as decimal separator in any locale.
            var x = double.Parse(args[1], CultureInfo.InvariantCulture);
            var tree = FunctionF.ParserInFSharp.MathFunction(args[0]);
            Console.WriteLine("FunctionF tree: " + tree);
            Console.WriteLine("FunctionF value: " + FunctionF.Calc.n(tree, x).ToString(CultureInfo.InvariantCulture));
            var f = new ParserInCSharp.MathFunction(args[0]);
            Console.WriteLine("ParserInCSharp error: " + f.Error);
            if (f.Error == ParserInCSharp.ErrorTyp.No)
            {
                var calc = new ParserInCSharp.Calc(f);
                Console.WriteLine("ParserInCSharp value: " + calc.CalcValue(x).ToString(CultureInfo.InvariantCulture));
                Console.WriteLine("ParserInCSharp calc error: " + calc.Error);
            }
        }
    }
}

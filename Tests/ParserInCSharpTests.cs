/*
 * xUnit checks of the C# parser and Calc: the node tree for a term, factorial, the same rule cases
 * as the F# tests, and the two error kinds. Parse failures show on MathFunction.Error, while
 * calculation failures appear on Calc.Error only after CalcValue runs, and they reach the top even
 * from a nested operand.
 */
using Xunit;

namespace ParserInCSharp.Tests
{
    public class ParserInCSharpTests
    {
        [Fact]
        public void ParsesTermToNodes()
        {
            var f = new MathFunction("2x+1");
            Assert.Equal(ErrorTyp.No, f.Error);
            Assert.Equal(OpTyp.Add, f.Typ);
            Assert.Equal(OpTyp.Mul, f.ChildLeft.Typ);
            // The 2 of 2x is the left child of Mul and x the right one.
            Assert.Equal(OpTyp.Var, f.ChildLeft.childRight.Typ);
            Assert.Equal(OpTyp.Num, f.childRight.Typ);
        }

        [Fact]
        public void CalculatesFactorial()
        {
            var calc = new Calc(new MathFunction("5!"));
            Assert.Equal(120, calc.CalcValue(0));
            Assert.Equal(ErrorTyp.No, calc.Error);
        }

        [Theory]
        // implicit multiplication
        [InlineData("2x", 3, 6)]
        [InlineData("(x+1)(x-1)", 3, 8)]
        // operator order
        [InlineData("8/2*4", 0, 16)]
        [InlineData("2-3-4", 0, -5)]
        // functions and pi
        [InlineData("sin(x)", 0.5, 0.479425538604203)]
        [InlineData("cos(pi)", 0, -1)]
        // negated x
        [InlineData("-x", 3, -3)]
        public void FollowsTheRules(string term, double x, double expected)
        {
            Assert.Equal(expected, new Calc(new MathFunction(term)).CalcValue(x), 12);
        }

        [Theory]
        // unbalanced brackets
        [InlineData("(1+2")]
        // no number, variable or function
        [InlineData("abc")]
        public void ReportsResolveError(string term)
        {
            // Both an unclosed bracket and unknown letters fail at parse time rather than in Calc.
            Assert.Equal(ErrorTyp.Resolve, new MathFunction(term).Error);
        }

        [Theory]
        [InlineData("1/0")]
        [InlineData("sqrt(-1)")]
        [InlineData("lg(0)")]
        // error in an operand
        [InlineData("1/0+1")]
        [InlineData("sin(sqrt(-1))")]
        [InlineData("sin(abc)")]
        public void ReportsCalcError(string term)
        {
            var calc = new Calc(new MathFunction(term));
            // The result is discarded; the call is needed because Error is set during calculation.
            calc.CalcValue(0);
            Assert.Equal(ErrorTyp.Calc, calc.Error);
        }
    }
}

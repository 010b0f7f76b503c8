/*
 * xUnit checks of the F# parser's trees and of the values computed from them, including NaN for an
 * unparsed term and the shared rule cases compared to 12 decimal places.
 */
using OpTyp;
using Xunit;

namespace FunctionF.Tests
{
    public class FunctionFTests
    {
        [Fact]
        public void ParsesTermToTree()
        {
            // 2x parses as Mul(2, x) under Add, so implicit multiplication binds tighter than +.
            var expected = Tree.NewNodeOfBinaryOp(BinaryOp.Add,
                Tree.NewNodeOfBinaryOp(BinaryOp.Mul, Tree.NewValue(2), Tree.VariableX), Tree.NewValue(1));
            Assert.Equal(expected, ParserInFSharp.MathFunction("2x+1"));
            // Text matching no rule is kept as an OtherTerm instead of failing the parse.
            Assert.Equal(Tree.NewOtherTerm("abc"), ParserInFSharp.MathFunction("abc"));
        }

        [Fact]
        public void EvaluatesTree()
        {
            Assert.Equal(5, Calc.n(ParserInFSharp.MathFunction("2x+1"), 2));
            Assert.True(double.IsNaN(Calc.n(Tree.NewOtherTerm("abc"), 2)));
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
            Assert.Equal(expected, Calc.n(ParserInFSharp.MathFunction(term), x), 12);
        }
    }
}

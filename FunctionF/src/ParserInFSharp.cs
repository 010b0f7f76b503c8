/*
 * Turns an infix formula string into a Tree by recursive splitting of the text. MathFunction
 * normalises the text, then splits at the last operator outside all brackets, trying operators
 * from weakest to strongest binding, and recurses on each side. Function calls are recognised by
 * their text prefix. Whatever is left becomes x, pi, a number or an unrecognised leaf. getIndex is
 * the shared helper that finds top-level operators for both bracket removal and splitting.
 */
using OpTyp;
using System;

namespace FunctionF
{
    public static partial class ParserInFSharp
    {
        /// <summary>
        /// Returns the position of the last occurrence of c at bracket depth zero, or -1 if there
        /// is none. For example, "(a+b)+c" with '+' gives 5, because the first '+' sits at depth
        /// one.
        /// </summary>
        internal static int getIndex(string term, char c)
        {
            var index = -1;
            var countOfRoundBrackets = 0;
            
            for (int i = 0; i <= term.Length - 1; i++)
            {
                if (term[i] == '(')
                    countOfRoundBrackets = countOfRoundBrackets + 1;
                else if (term[i] == ')')
                    countOfRoundBrackets = countOfRoundBrackets - 1;
                if (term[i] == c && countOfRoundBrackets == 0)
                    index = i;
            }
            return index;

        }
        /// <summary>
        /// Strips enclosing bracket pairs while no operator remains at top level, so "((x))"
        /// becomes "x". "(a)*(b)" is left alone because its '*' is at depth zero.
        /// </summary>
        internal static string deleteBrackets(string term)
        {
            while (term.StartsWith("(") && term.EndsWith(")") && getIndex(term, '+') == -1 && getIndex(term, '-') == -1 && getIndex(term, '*') == -1
                           && getIndex(term, '/') == -1 && getIndex(term, '^') == -1)
                term = term.Substring(1, term.Length - 2);
            return term;
        }
        /// <summary>
        /// Wraps terms longer than one character, so "x" stays as is but "12" becomes "(12)".
        /// </summary>
        internal static string setBrackets(string term)
        {
            if (term.Length > 1)
                return "(" + term + ")";
            return term;
        }
        /// <summary>
        /// Rewrites a leading minus before a function, x or bracket as a product, so "-sin(x)"
        /// becomes "-1*sin(x)". MathFunction then splits it at '*' into the number -1 and sin(x).
        /// </summary>
        internal static string termCorrection(string term)
        {
            var funcs = new[] {
                "-sin(", 
                "-cos(", 
                "-tan(", 
                "-sqrt(",
                "-lg(",
                "-x", 
                "-("};
            var changedTerm = term;
            foreach (var s in funcs)
            {
                if (term.StartsWith(s))
                    changedTerm = "-1*" + term.Substring(1);
            }
            return changedTerm;
        }

        /// <summary>
        /// Maps a unary operator to its text prefix including the opening bracket, with any tag not
        /// listed treated as sqrt.
        /// </summary>
        internal static string getOpChar(UnaryOp op)
        {
            switch (op.Tag)
            {
                case UnaryOp.Tags.Sin:
                    return "sin(";
                case UnaryOp.Tags.Cos:
                    return "cos(";
                case UnaryOp.Tags.Tan:
                    return "tan(";
                case UnaryOp.Tags.Lg:
                    return "lg(";
                default:
                    return "sqrt(";
            }
        }
        /// <summary>
        /// Inserts the implicit multiplication signs, so "2x" becomes "2*x", "3sin(x)" becomes
        /// "3*sin(x)" and "(x+1)2" becomes "(x+1)*2".
        /// </summary>
        internal static string CreateFullTerm(string term)
        {
            var result = term;
            var i = 1;
            var funcs = new[] {"x",
                "(",
                "sin",
                "cos",
                "tan",
                "sqrt",
                "lg"
                };
            foreach(var s in funcs)
            {
                i = 1;
                // The search starts at 1 because a token at position 0 has no left neighbour. It
                // ends when IndexOf returns -1.
                while (i < result.Length && i > 0)
                {
                    i = result.IndexOf(s, i);
                    if (i > 0)
                    {

                        var ch = result.Substring(i - 1, 1);
                        // A '*' is added only after x, a single character that parses as a number,
                        // or ')'. So the "(" in "sin(" gets none, since it follows 'n'.
                        if (string.Equals(ch, "x") || double.TryParse(ch, out _) 
                            || string.Equals(ch, ")"))
                        {
                            result = result.Insert(i, "*");
                            // Skips the inserted '*' and the token's first character so the same
                            // match is not found again.
                            i += 2;
                        }
                        else
                        {
                            i += 1;
                        }
                    }
                }
            }
            var funcsNext = new[] { ")" };
            foreach (var s in funcsNext)
            {
                i = 0;
                // The second pass looks to the right of each ')' and stops before the last
                // character, which has no right neighbour.
                while (i < result.Length - 1 && i>-1)
                {
                    i = result.IndexOf(s, i);
                    if (i > -1 && i<result.Length-1)
                    {

                        var ch = result.Substring(i + 1, 1);
                        if (string.Equals(ch, "x") || double.TryParse(ch, out _))
                        {
                            result = result.Insert(i + 1, "*");
                            i += 2;
                        }
                        else
                        {
                            i += 1;
                        }
                    }
                }
            }
            return result;
        }
        
            public static Tree MathFunction(string term)
            {
                // Order matters: explicit '*' signs must exist before brackets are judged
                // redundant, and the minus rewrite needs the bracket-free text.
                var newTerm = termCorrection(deleteBrackets(CreateFullTerm(term)));
                // Splitting at the last top-level '+' makes "a+b+c" become (a+b)+c.
                if (getIndex(newTerm, '+') > -1)
                {
                    var terms = splitTermToNodes(newTerm, getIndex(newTerm, '+'));
                    return Tree.NewNodeOfBinaryOp(BinaryOp.Add, terms.Item1, terms.Item2);
                }
                // The check is > 0, not > -1, so a leading minus such as "-1" is never split as a
                // subtraction.
                if (getIndex(newTerm, '-') > 0)
                {
                    var terms = splitTermToNodes(newTerm, getIndex(newTerm, '-'));
                    return Tree.NewNodeOfBinaryOp(BinaryOp.Sub, terms.Item1, terms.Item2);
                }
                if (getIndex(newTerm, '*') > -1)
                {
                    var terms = splitTermToNodes(newTerm, getIndex(newTerm, '*'));
                    return Tree.NewNodeOfBinaryOp(BinaryOp.Mul, terms.Item1, terms.Item2);
                }
                if (getIndex(newTerm, '/') > -1)
                {
                    var terms = splitTermToNodes(newTerm, getIndex(newTerm, '/'));
                    return Tree.NewNodeOfBinaryOp(BinaryOp.Div, terms.Item1, terms.Item2);
                }
                if (getIndex(newTerm, '^') > -1)
                {
                    var terms = splitTermToNodes(newTerm, getIndex(newTerm, '^'));
                    return Tree.NewNodeOfBinaryOp(BinaryOp.Pow, terms.Item1, terms.Item2);
                }
                if (newTerm.StartsWith("sin("))
                {
                    var nTerm = MathFunction(getArgument(newTerm));
                    return Tree.NewNodeOfUnaryOp(UnaryOp.Sin, nTerm);
                }
                if (newTerm.StartsWith("cos("))
                {
                    var nTerm = MathFunction(getArgument(newTerm));
                    return Tree.NewNodeOfUnaryOp(UnaryOp.Cos, nTerm);
                }
                if (newTerm.StartsWith("tan("))
                {
                    var nTerm = MathFunction(getArgument(newTerm));
                    return Tree.NewNodeOfUnaryOp(UnaryOp.Tan, nTerm);
                }
                if (newTerm.StartsWith("sqrt("))
                {
                    var nTerm = MathFunction(getArgument(newTerm));
                    return Tree.NewNodeOfUnaryOp(UnaryOp.Sqr, nTerm);
                }
                if (newTerm.StartsWith("lg("))
                {
                    var nTerm = MathFunction(getArgument(newTerm));
                    return Tree.NewNodeOfUnaryOp(UnaryOp.Lg, nTerm);
                }
                if (string.Equals(newTerm, "x"))
                    return Tree.VariableX;
                if (string.Equals(newTerm, "pi"))
                    return Tree.Pi;
                if (double.TryParse(newTerm, out var newValue))
                    return Tree.NewValue(newValue);

                // Text matching no rule becomes an OtherTerm leaf, which Calc.n evaluates to NaN.
                return Tree.NewOtherTerm(newTerm);
            }
        /// <summary>
        /// Parses term and wraps it in brackets only when its top node is Add or Sub. So "x+1"
        /// becomes "(x+1)" while "2*x" is returned unchanged.
        /// </summary>
        internal static string setBracketsAroundSum(string term)
        { 
            var t = MathFunction(term);
            switch (t)
            {
                case Tree.NodeOfBinaryOp n:
                    switch (n.Item1.Tag)
                    {
                        case BinaryOp.Tags.Add:
                            return "(" + term + ")";
                        case BinaryOp.Tags.Sub:
                            return "(" + term + ")";
                        default:
                            return term;
                    }
                default:
                    return term;
            }
        }
    }
}

/*
 * Parses a formula string into a tree of MathFunction nodes that Calc later evaluates. The
 * constructor keeps the raw term, inserts implied multiplication signs with GetFullTerm, checks
 * bracket balance with TestTerm and lowercases the text. ExploreTerm then strips redundant outer
 * brackets, picks this node's operation and the position at which to split. The constructor
 * finally builds child nodes recursively from the left and right substrings, the function
 * argument, or the text before '!'. Each node records a Resolve error when its brackets don't
 * balance or it can't be classified, and Calc reads these flags on every child.
 */
namespace ParserInCSharp
{
    /// <summary>
    /// Node kinds; No marks a term that could not be classified, and Calc returns 0 for it.
    /// </summary>
    public enum OpTyp
    {     //Nothing
        No,
        //Sinus            
        Sin,
        //Cosinus
        Cos,
        //Tangens
        Tan,
        //Power            
        Pow,
        //Addition
        Add,
        //Substraction            
        Sub,
        //Multiplikation
        Mul,
        //Division            
        Div,
        // Variable x
        Var,
        // Number            
        Num,
        // Pi
        Pi,
        // Square root            
        Sqr,
        // Logarithm
        Lg,
        // Factorial
        Fak
    }
    /// <summary>
    /// MathFunction sets Resolve while parsing; the Calc class sets Calc while evaluating.
    /// </summary>
    public enum ErrorTyp
    {
        //No Error
        No,
        //Resolve Error            
        Resolve,
        //Calc Error
        Calc
    }
    public class MathFunction
    {        // Saves the mathematik Term
        /// <summary>
        /// Holds the term exactly as it was passed to the constructor, before implied '*' signs,
        /// lowercasing or bracket stripping; Calc parses it as the value of Num nodes.
        /// </summary>
        public string Term { get; private set; }
        // Saves the Left and Right side
        public MathFunction ChildLeft { get; private set; }
        /// <summary>
        /// Set only for the binary operators; function and factorial nodes use ChildLeft alone, and
        /// leaves have no children.
        /// </summary>
        public MathFunction childRight { get; private set; }
        // Saves the Typ
        public OpTyp Typ { get; private set; }
        public ErrorTyp Error { get; private set; }
        // Check the current String/Term to improve the input 
        private string GetFullTerm(string term)
        {
            // Inserts implied multiplication signs. Any listed token preceded by a digit, x, ')'
            // or e gets a '*' before it, so 2x becomes 2*x and 3sin(x) becomes 3*sin(x). A digit
            // or x right after ')' gets one too, so (x+1)2 becomes (x+1)*2.
            string fullTerm = term;
            //Check is the input
            if (fullTerm != "")
            {
                //Check if something missing
                // multiply 
                string before;
                bool TestEnd, TestMultiply;
                // Declaration of variable 
                string[] allCharInArray = { "x", "(", "sin", "cos", "tan", "sqrt", "lg", "e", "Pi" };
                int startindex;
                foreach (string item in allCharInArray)
                {
                    // Read allInputs
                    startindex = 1;
                    do
                    {
                        // Declaration of variable
                        int index = fullTerm.IndexOf(item, startindex);
                        startindex = index;
                        if (index > -1 && startindex > 0)
                        {
                            TestEnd = false;
                            before = fullTerm.Substring(startindex - 1, 1);
                            try
                            {
                                // int.Parse on the single preceding character succeeds only for a
                                // digit, and the exception path means no digit was found.
                                int.Parse(before);
                                TestMultiply = true;
                            }
                            catch
                            {
                                TestMultiply = false;
                            }
                            if (TestMultiply == false && (before == "x" || before == ")" || before == "e"))
                            {
                                TestMultiply = true;
                            }
                            if (TestMultiply == true)
                            {
                                fullTerm = fullTerm.Insert(startindex, "*");
                                // Skips past the inserted '*' and the token's first character, so
                                // the same match is not found again.
                                startindex = startindex + 2;
                            }
                            else { startindex++; }
                        }
                        else { TestEnd = true; }
                    } while (TestEnd == false);
                }
                allCharInArray = new string[] { ")" };

                foreach (string item in allCharInArray)
                {
                    startindex = 0;
                    do
                    {
                        int index = fullTerm.IndexOf(item, startindex);
                        startindex = index;
                        if (index > -1 && startindex + 1 < fullTerm.Length)
                        {
                            TestEnd = false;
                            before = fullTerm.Substring(startindex + 1, 1);
                            try
                            {
                                int.Parse(before);
                                TestMultiply = true;
                            }
                            catch
                            {
                                TestMultiply = false;
                            }
                            if (TestMultiply == false && before == "x")
                            {
                                TestMultiply = true;
                            }
                            if (TestMultiply == true)
                            {
                                fullTerm = fullTerm.Insert(startindex + 1, "*");
                                startindex = startindex + 2;

                            }
                            else { startindex++; }
                        }
                        else { TestEnd = true; }
                    } while (TestEnd == false);
                }
            }
            return fullTerm;
        }
        // Last position of searchChar outside of Brackets

        private int GetIndex(string term, string searchChar)
        {
            //Declaration of variable 
            int index = -1;
            // Tracks bracket depth so only characters at depth 0 count, and keeps overwriting
            // index so the last match is returned: for (a+b)+c and '+', the result is 5.
            int countOfRoundBrackets = 0;
            for (int i = 0; i < term.Length; i++)
            {
                if (term[i].ToString() == "(") countOfRoundBrackets++;
                else if (term[i].ToString() == ")") countOfRoundBrackets--;
                if (term[i].ToString() == searchChar && countOfRoundBrackets == 0) index = i;
            }
            return index;
        }

        //Deletes the BRackets () 

        private bool DeleteBrackets(ref string term)
        {
            // Removes only the first and last character; ExploreTerm calls this only when there is
            // no top-level + - * / ^, so a term like (1)*(2) is never stripped here.
            if (term.StartsWith("(") && term.EndsWith(")"))
            {
                term = term.Substring(1, term.Length - 2);
                return true;
            }
            else return false;
        }

        // Start with minus at the beginning
        // Start with Brackets ()
        // Begin with x 
        // Set corresct Operation
        private OpTyp ExploreTerm(ref string term, out int Index)
        {
            //There is noo Operation
            OpTyp internalTyp = OpTyp.No;
            // No current Position
            int position = -1;
            bool condition;
            // Remove enclosing Brackets
            do
            {
                // Repeats so nested brackets go too: ((x+1)) becomes x+1, and then the top-level
                // '+' ends the loop.
                if (GetIndex(term, "+") == -1
                 && GetIndex(term, "-") == -1
                 && GetIndex(term, "*") == -1
                 && GetIndex(term, "/") == -1
                 && GetIndex(term, "^") == -1)
                    condition = DeleteBrackets(ref term);
                else condition = false;
            } while (condition);

            //Check if equation startes with a negated function, x or Brackets
            if (term.StartsWith("-sin(")
                || term.StartsWith("-cos(")
                || term.StartsWith("-tan(")
                || term.StartsWith("-sqrt(")
                || term.StartsWith("-lg(")
                || term.StartsWith("-ln(")
                || term.StartsWith("-lb(")
                || term.StartsWith("-x")
                || term.StartsWith("-("))
            {
                // A leading minus before a function, x or bracket is rewritten as -1*..., so
                // -sin(x) becomes a multiplication whose left leaf, -1, parses as a number.
                string after = term.Substring(1);
                term = "-1*" + after;
            }
            //Investigate the kind of Operation
            if (term == "x") internalTyp = OpTyp.Var;
            if (term == "pi")
                internalTyp = OpTyp.Pi;
            else
            {
                // The checks below run in order and each later match overwrites the earlier one,
                // so + wins over -, which wins over *, then /, then ^, then !. A function name
                // only stands when no top-level operator is found, so sin(x)+1 becomes Add.
                // Because GetIndex returns the rightmost match, 2-3-4 splits into 2-3 and 4.
                if (term.StartsWith("sin(")) internalTyp = OpTyp.Sin;
                else if (term.StartsWith("cos(")) internalTyp = OpTyp.Cos;
                else if (term.StartsWith("tan(")) internalTyp = OpTyp.Tan;
                else if (term.StartsWith("sqrt(")) internalTyp = OpTyp.Sqr;
                else if (term.StartsWith("lg(")) internalTyp = OpTyp.Lg;
                // Calc the Position of the current PArt of the eq
                // Factorial
                if (GetIndex(term, "!") > -1)
                {
                    position = GetIndex(term, "!");
                    internalTyp = OpTyp.Fak;
                }
                // Calc a Pow
                if (GetIndex(term, "^") > -1)
                {
                    position = GetIndex(term, "^");
                    internalTyp = OpTyp.Pow;
                }
                // Divide
                if (GetIndex(term, "/") > -1)
                {
                    position = GetIndex(term, "/");
                    internalTyp = OpTyp.Div;
                }
                // Multiply
                if (GetIndex(term, "*") > -1)
                {
                    position = GetIndex(term, "*");
                    internalTyp = OpTyp.Mul;
                }
                // Subtract
                if (GetIndex(term, "-") > 0)
                {
                    position = GetIndex(term, "-");
                    internalTyp = OpTyp.Sub;
                }
                // Plus
                if (GetIndex(term, "+") > -1)
                {
                    position = GetIndex(term, "+");
                    internalTyp = OpTyp.Add;
                }
            }
            // If there is no other Operation
            // Else there is a Number
            if (internalTyp == OpTyp.No)
            {
                // Anything still unclassified must parse as a double; otherwise the node is marked
                // Resolve and Typ stays No.
                try
                {
                    double.Parse(term);
                    internalTyp = OpTyp.Num;
                }
                catch
                {
                    Error = ErrorTyp.Resolve;
                }
            }
            // Stays -1 for leaves and function nodes; the constructor uses it only for the five
            // binary operators.
            Index = position;
            return internalTyp;
        }

        private bool TestTerm(string term)
        {
            // Compares only the net counts of '(' and ')', so any term with equal counts passes.
            bool test = false;
            int countOfRoundBrackets = 0;
            for (int i = 0; i < term.Length; i++)
            {
                if (term[i].ToString() == "(") countOfRoundBrackets++;
                else if (term[i].ToString() == ")") countOfRoundBrackets--;
            }
            if (countOfRoundBrackets == 0) test = true;
            return test;
        }

        public MathFunction(string term)
        {
            Term = term;
            term = GetFullTerm(term);
            if (TestTerm(term))
            {
                // Lowercasing happens after GetFullTerm, which looks for Pi, so ExploreTerm must
                // match it as pi.
                term = term.ToLower();
                // No position is seted
                int Index = -1;
                Error = ErrorTyp.No;
                // SAve result into Typ
                Typ = ExploreTerm(ref term, out Index);
                // Find the five normal mathetik Oerations
                if (Typ == OpTyp.Add || Typ == OpTyp.Sub || Typ == OpTyp.Mul || Typ == OpTyp.Div || Typ == OpTyp.Pow)
                {
                    // String seperation (Typ Before and after)
                    string leftTerm = term.Substring(0, Index);
                    // The operator at Index is dropped: in 2*x+3, the Add at index 3 gives 2*x and
                    // 3, each parsed as its own node.
                    string rightTerm = term.Substring(Index + 1, term.Length - Index - 1);
                    // Start Process of investigating the correct WAy and order
                    ChildLeft = new MathFunction(leftTerm);
                    childRight = new MathFunction(rightTerm);
                }
                // Investigate for sin, cos, tan, sqrt
                // Begin with until the end
                // Or For a Logarithm
                else if (Typ == OpTyp.Sin || Typ == OpTyp.Cos || Typ == OpTyp.Tan || Typ == OpTyp.Sqr || Typ == OpTyp.Lg)
                {
                    string Inner;
                    int PosFirstBracket = term.IndexOf("(");
                    // The argument runs from just after the first '(' to just before the last
                    // character, so sin(x+1) yields x+1.
                    Inner = term.Substring(PosFirstBracket + 1, term.Length - (PosFirstBracket + 2));
                    ChildLeft = new MathFunction(Inner);
                }
                // OpTyp Fac
                else if (Typ == OpTyp.Fak)
                {
                    // Drops only the final character, the '!', so 5! yields 5; Index is not used
                    // here.
                    string BeforeNum = term.Substring(0, term.Length - 1);
                    ChildLeft = new MathFunction(BeforeNum);

                }
            }
            else Error = ErrorTyp.Resolve;
        }

    }
}

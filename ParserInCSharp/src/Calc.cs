/*
 * Evaluates a parsed MathFunction tree at one value of x by recursion. CalcValue builds a fresh
 * Calc for each child node, evaluates it, and combines the child values according to the node's
 * Typ; x, pi and parsed numbers are the leaves. Failures are reported through Error rather than
 * through the returned value. A node is marked Calc when a child carries a parse or evaluation
 * error, or when its own operation is undefined, such as division by zero or the square root of a
 * negative number. Callers must read Error after each CalcValue call, because a failed result may
 * still hold a number.
 */
namespace ParserInCSharp
{
    public class Calc
    {
        /// <summary>
        /// The node this instance evaluates; CalcValue reads its Typ, children and Term but never
        /// changes them.
        /// </summary>
        MathFunction f;
        /// <summary>
        /// Starts as No, the enum's zero value, and CalcValue only ever sets it to Calc, so once an
        /// evaluation fails this instance keeps reporting an error for later x values.
        /// </summary>
        public ErrorTyp Error {get; private set;}
        public Calc(MathFunction function)
        {
            //The mathematik FUnction is given
            f = function;

        }

        /// <summary>
        /// Returns 0 when an error blocks the operation or when the node's Typ matches no branch,
        /// so a real 0 can only be told apart from a failure by reading Error.
        /// </summary>
        public double CalcValue(double x)
        {
            // Here begin Recursiv
            // Declaration of Variable
            double result = 0;
            double left;
            // Check the Typ of Operation
            // add, sub, mul, div, pow
            if (f.Typ == OpTyp.Add || f.Typ == OpTyp.Sub || f.Typ == OpTyp.Mul || f.Typ == OpTyp.Div || f.Typ == OpTyp.Pow)
            {
                // Declaration of Variable
                double right;
                // Calc Left and Right Side
                // Calc the result of the FUnction
                Calc left_calc = new Calc(f.ChildLeft);
                // Each child gets its own Calc, so recursion depth equals tree depth, and the
                // child's evaluation error is read from left_calc and right_calc rather than from
                // this instance.
                left = left_calc.CalcValue(x);
                Calc right_calc = new Calc(f.childRight);
                right = right_calc.CalcValue(x);
                // A Resolve error left by parsing in either child, or any evaluation error below
                // it, makes this node fail with Calc before any operator is applied.
                if (f.ChildLeft.Error == ErrorTyp.No && f.childRight.Error == ErrorTyp.No && left_calc.Error == ErrorTyp.No && right_calc.Error == ErrorTyp.No)
                {
                    // Math Operation
                    switch (f.Typ)
                    {
                        case OpTyp.Add:
                            result = left + right;
                            break;
                        case OpTyp.Sub:
                            result = left - right;
                            break;
                        case OpTyp.Mul:
                            result = left * right;
                            break;
                        case OpTyp.Div:
                            // Only an exact zero divisor is rejected; the result then stays 0.
                            if (right != 0)
                                result = left / right;
                            else
                                Error = ErrorTyp.Calc;
                            break;
                        case OpTyp.Pow:
                            result = System.Math.Pow(left, right);
                            // Non-finite results count as errors, e.g. Pow(-8, 0.5) gives NaN and
                            // Pow(10, 400) overflows to infinity.
                            if (double.IsNaN(result) || double.IsInfinity(result) || double.IsNegativeInfinity(result) ||
                                             double.IsPositiveInfinity(result))
                            {
                                Error = ErrorTyp.Calc;

                            }
                            break;
                    }
                }
                else {
                  Error = ErrorTyp.Calc;
                }
                }
                // When the Logarithm, Sin or Cos
                // Calc the Logarithm, Sin or Cos
                else if (f.Typ == OpTyp.Sin)
                {
                    Calc left_calc = new Calc(f.ChildLeft);
                    left = left_calc.CalcValue(x);
                    // Unlike the binary branch, the function value is still computed from a failed
                    // child here and in the branches below; only Error marks it as unusable.
                    if (left_calc.Error != ErrorTyp.No || f.ChildLeft.Error != ErrorTyp.No) Error = ErrorTyp.Calc;
                    result = System.Math.Sin(left);
                }
                else if (f.Typ == OpTyp.Cos)
                {
                    Calc left_calc = new Calc(f.ChildLeft);
                    left = left_calc.CalcValue(x);
                    if (left_calc.Error != ErrorTyp.No || f.ChildLeft.Error != ErrorTyp.No) Error = ErrorTyp.Calc;
                    result = System.Math.Cos(left);
                }
                else if (f.Typ == OpTyp.Tan)
                {
                    // Any exception thrown while building or evaluating the argument subtree
                    // becomes a Calc error instead of leaving this method.
                    try {
                    Calc left_calc = new Calc(f.ChildLeft);
                    left = left_calc.CalcValue(x);
                    if (left_calc.Error != ErrorTyp.No || f.ChildLeft.Error != ErrorTyp.No) Error = ErrorTyp.Calc;
                    result = System.Math.Tan(left);
                       }
                    catch
                    {
                      Error = ErrorTyp.Calc;
                    }

                }
                else if (f.Typ == OpTyp.Sqr)
                {
                    Calc left_calc = new Calc(f.ChildLeft);
                    left = left_calc.CalcValue(x);
                    if (left_calc.Error != ErrorTyp.No || f.ChildLeft.Error != ErrorTyp.No) Error = ErrorTyp.Calc;
                    // A negative argument is flagged instead of being passed to Math.Sqrt, and the
                    // result stays 0.
                    if (left >= 0)
                    {
                        result = System.Math.Sqrt(left);
                    }
                    else
                    {
                        Error = ErrorTyp.Calc;
                    }

                }
                else if (f.Typ == OpTyp.Lg)
                {
                    Calc left_calc = new Calc(f.ChildLeft);
                    left = left_calc.CalcValue(x);
                    if (left_calc.Error != ErrorTyp.No || f.ChildLeft.Error != ErrorTyp.No) Error = ErrorTyp.Calc;
                    // Log10 needs a strictly positive argument, so 0 or less is flagged.
                    if (left > 0)
                    {
                        result = System.Math.Log10(left);
                    }
                    else
                    {
                        Error = ErrorTyp.Calc;
                    }

                }
                // When the Operation is the Factorial
                // calc the Factorial
                else if (f.Typ == OpTyp.Fak)
                {
                    Calc left_calc = new Calc(f.ChildLeft);
                    left = left_calc.CalcValue(x);
                    if (left_calc.Error != ErrorTyp.No || f.ChildLeft.Error != ErrorTyp.No) Error = ErrorTyp.Calc;
                    if (left >= 0)
                    {
                        // After the first factor only the integer part counts, because the loop
                        // starts at (int)left - 1: 4 gives 4*3*2*1 = 24, while 3.5 gives 3.5*2*1 =
                        // 7.
                        if (left == 0)
                            result = 1;
                        else if (left == 1)
                            // 1! is 1
                            result = 1;
                        else
                        {
                            // Every higher number then 1
                            result = left;
                            // multipyle result with left-1
                            // until you reach 1
                            for (long i = (int)left - 1; i > 0; i--)
                            {
                                result = result * i;
                            }
                        }


                    }
                    else
                    {
                        Error = ErrorTyp.Calc;
                    }
                }
                // If current End of recusiv oeration
                // Operation is Var, Pi or a Number
                else if (f.Typ == OpTyp.Var)
                    result = x;
                else if (f.Typ == OpTyp.Pi)
                    result = System.Math.PI;
                else if (f.Typ == OpTyp.Num)
                    result = double.Parse(f.Term);
                // Give back value
                return result;
            }

    }
}

/*
 * Evaluates a parsed expression tree at a given x by walking it recursively. Operator nodes
 * evaluate their children first and then apply the matching Math operation. Leaves give a
 * constant, x itself or pi, and any other node gives NaN.
 */
using System;
using OpTyp;

namespace FunctionF
{
    public static class Calc
    {
        /// <summary>
        /// Returns the tree's value with every VariableX leaf replaced by value. Results follow
        /// IEEE double rules, so division by zero, Sqrt of a negative or Log10 of zero yield
        /// infinity or NaN instead of throwing.
        /// </summary>
        public static double n(Tree tree, double value)
        {
            switch (tree)
            {
                case Tree.NodeOfBinaryOp node:
                    switch (node.Item1.Tag)
                    {
                        case BinaryOp.Tags.Add:
                            return n(node.Item2, value) + n(node.Item3, value);
                        case BinaryOp.Tags.Sub:
                            return n(node.Item2, value) - n(node.Item3, value);
                        case BinaryOp.Tags.Mul:
                            return n(node.Item2, value) * n(node.Item3, value);
                        case BinaryOp.Tags.Div:
                            return n(node.Item2, value) / n(node.Item3, value);
                        // Any binary tag other than the four above is treated as a power, left
                        // operand raised to the right.
                        default:
                            return Math.Pow(n(node.Item2, value), n(node.Item3, value));
                    }

                case Tree.NodeOfUnaryOp node:
                    switch (node.Item1.Tag)
                    {
                        case UnaryOp.Tags.Sin:
                            return Math.Sin(n(node.Item2, value));
                        case UnaryOp.Tags.Cos:
                            return Math.Cos(n(node.Item2, value));
                        case UnaryOp.Tags.Tan:
                            return Math.Tan(n(node.Item2, value));
                        case UnaryOp.Tags.Sqr:
                            return Math.Sqrt(n(node.Item2, value));
                        // Any unary tag other than the four above, Lg included, is evaluated as a
                        // base-10 logarithm.
                        default:
                            return Math.Log10(n(node.Item2, value));
                    }

                case Tree.Value node:
                    return node.Item;

                case Tree _ when tree.Tag == Tree.Tags.VariableX:
                    return value;

                case Tree _ when tree.Tag == Tree.Tags.Pi:
                    return Math.PI;

                // Reached by nodes such as the one MathFunction builds for text it could not
                // recognise.
                default:
                    return double.NaN;
            }
        }
    }
}

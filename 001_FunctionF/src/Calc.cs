using System;
using OpTyp;

namespace FunctionF
{
    public static class Calc
    {
        public static double n(Tree tree, double value)
        {
            switch (tree)
            {
                case Tree.NodeOfBinaryOp node:
                    switch (node.item1.Tag)
                    {
                        case BinaryOp.Tags.Add:
                            return n(node.item2, value) + n(node.item3, value);
                        case BinaryOp.Tags.Sub:
                            return n(node.item2, value) - n(node.item3, value);
                        case BinaryOp.Tags.Mul:
                            return n(node.item2, value) * n(node.item3, value);
                        case BinaryOp.Tags.Div:
                            return n(node.item2, value) / n(node.item3, value);
                        default:
                            return Math.Pow(n(node.item2, value), n(node.item3, value));
                    }

                case Tree.NodeOfUnaryOp node:
                    switch (node.item1.Tag)
                    {
                        case UnaryOp.Tags.Sin:
                            return Math.Sin(n(node.item2, value));
                        case UnaryOp.Tags.Cos:
                            return Math.Cos(n(node.item2, value));
                        case UnaryOp.Tags.Tan:
                            return Math.Tan(n(node.item2, value));
                        case UnaryOp.Tags.Sqr:
                            return Math.Sqrt(n(node.item2, value));
                        default:
                            return Math.Log10(n(node.item2, value));
                    }

                case Tree.Value node:
                    return node.item;

                case Tree _ when tree.Tag == Tree.Tags.VariableX:
                    return value;

                case Tree _ when tree.Tag == Tree.Tags.Pi:
                    return Math.PI;

                default:
                    return double.NaN;
            }
        }
    }
}

namespace OpTyp

type BinaryOp =
    | Add
    | Sub
    | Mul
    | Div
    | Pow

type UnaryOp =
    | Sin
    | Cos
    | Tan
    | Sqr
    | Lg

type Tree =
    | NodeOfBinaryOp of BinaryOp * Tree * Tree
    | NodeOfUnaryOp of UnaryOp * Tree
    | Value of float
    | VariableX
    | Pi
    | OtherTerm of string

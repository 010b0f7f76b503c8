namespace OpTyp

open System.Runtime.CompilerServices

// The fields item1, item2, item3 and item are internal; FunctionF reads them
[<assembly: InternalsVisibleTo("FunctionF")>]
do ()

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

/*
 * Represents Either, Option and Try as parameterless delegates that produce their result types
 * when invoked.
 */
namespace Alsanor.Lambda.Control.Monad
{
    public delegate EitherPair<R, L> Either<R, L>();

    public delegate OptionResult<T> Option<T>();

    public delegate TryResult<T> Try<T>();
}

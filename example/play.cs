/*
 * Steps the movie named by the first argument to its end, then prints its size.
 */
#:project ../src
using Sharplibsimplewebm;

using SharpTest movie = new SharpTest(args[0]);
while (!movie.IsEndPlaying())
{
    movie.Update(0.1F);
}
Console.WriteLine(movie.movieWidth + "x" + movie.movieHeight);

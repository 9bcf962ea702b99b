/*
 * Window shapes for the TDR transform; Rectangular skips windowing.
 */
namespace NanoVNA.Signal
{
    enum WindowType
    {
        Rectangular, Hamming, Hann, Blackman, BlackmanHarris4, BlackmanHarris7, HannPoisson, Youssef, FlatTop, Triangular
    }
}

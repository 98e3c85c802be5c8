// The answer of every billing stand-in (Google IAB, China Mobile CM and MM, China Telecom, T store, LG U+, KT):
// a purchase is answered unpaid. Only a test may set paid, to see the game's paid path, or silent, for a back-end
// that never answers (the purchase times out).
public static class BillingAnswer
{
    public static bool paid = false;
    public static bool silent = false;
}

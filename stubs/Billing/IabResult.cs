// A stand-in for the store billing plug-in's result of a call (not the real package): a response
// code, 0 meaning success.
public class IabResult
{
    internal const int ResponseOk = 0;
    internal const int ResponseUserCanceled = 1;

    readonly int response;

    internal IabResult(int response)
    {
        this.response = response;
    }

    public bool isSuccess()
    {
        return response == ResponseOk;
    }

    public int getResponse()
    {
        return response;
    }
}

// A stand-in for the store billing plug-in's purchase (not the real package): the SKU, the
// store's token for it (empty when nothing was paid) and the buyer's phone number.
public class Purchase
{
    readonly string sku;
    readonly string token;
    readonly string msisdn;

    internal Purchase(string sku, string token, string msisdn)
    {
        this.sku = sku;
        this.token = token;
        this.msisdn = msisdn;
    }

    public string getSku()
    {
        return sku;
    }

    public string getToken()
    {
        return token;
    }

    public string getMsisdn()
    {
        return msisdn;
    }
}

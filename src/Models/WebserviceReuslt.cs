namespace DorleDex.Models
{
    /// <summary>
    /// Ids returned by the insert calls: the customer, the complaint and the product's complaint
    /// number.
    /// </summary>
    public class WebserviceReuslt
    {
        public string strcustId { get; set; }
        public string strcomplaintId { get; set; }
        public string strresult { get; set; }
    }
}

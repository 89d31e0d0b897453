namespace DorleDex.Models
{
    /// <summary>
    /// The dealer login as the service returns it; both error fields are "0" for a valid login.
    /// </summary>
    public class LoginDetails
    {
        public string strerrmsg { get; set; }
        public string strerrmsg2 { get; set; }
        public string strcustno { get; set; }
        public string strcustname { get; set; }
        public string strcontnm { get; set; }
        public string strcontmob { get; set; }
        public string strconteml { get; set; }
    }
}

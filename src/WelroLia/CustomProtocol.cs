// SKELETON: to be written (issue 8)
namespace WelroLia
{
    public class CustomProtocol
    {
        public void RegisterUrlProtocol() { }
        public void UnregisterUrlProtocol() { }
    }
}

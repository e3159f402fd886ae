/*
 * A singleton whose four methods all have empty bodies, so calling them does nothing.
 */
namespace Landetia.Net
{
    public class ServerProxy
    {
        public static ServerProxy Instance = new ServerProxy();

        public void Process()
        {
        }

        public void Update()
        {
        }

        public void Disconnect()
        {
        }

        public void Release()
        {
        }
    }
}

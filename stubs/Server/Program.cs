// Starts the API server stand-in: dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080
// (--files DIR keeps the uploaded files there).
namespace ServerStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Server.Build(args).Run();
        }
    }
}

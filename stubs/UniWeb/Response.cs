// Stand-in for the UniWeb plugin's HTTP.Response: the status, reason phrase, headers and body of one
// reply (see Request.cs).
namespace HTTP
{
	public class Response
	{
		public int status;
		public string message;
		public Headers headers;

		private readonly byte[] body;

		public Response(int status, string message, Headers headers, byte[] body)
		{
			this.status = status;
			this.message = message;
			this.headers = headers;
			this.body = body ?? new byte[0];
		}

		public byte[] Bytes
		{
			get { return body; }
		}
	}
}

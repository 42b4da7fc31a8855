// Stand-in for the licence server that activates MelvoVan (ActivationTrialWindow.Activate sends
// GET <MelvoVanWebsite>/Activate?cid=…&uid=…&aid=…&clVer=…). It always refuses: every request gets
// 404 ("e-mail or activation ID unknown"), whatever it holds, and it activates nothing.
using System;
using System.Net;

var listener = new HttpListener();
listener.Prefixes.Add("http://localhost:5150/");
listener.Start();
Console.WriteLine("Licence server stand-in listening on http://localhost:5150/ (refuses every activation)");
while (true)
{
	var context = listener.GetContext();
	Console.WriteLine("{0} {1}", context.Request.HttpMethod, context.Request.Url.PathAndQuery);
	context.Response.StatusCode = (int)HttpStatusCode.NotFound;
	context.Response.Close();
}

/*
 * Stands in for the game's web server (not rebuilt: a small stand-in answering the paths the game
 * calls). An ASP.NET Core app on 127.0.0.1 at the port given on the command line (5080 by default).
 * Paths are matched by their last segment, since the game's base address ends in a folder of its own:
 *   POST clear_update.php (hash, os, clearstage)  records the stage, answers "ok <stage>"
 *   POST installcheck.php (aid, os, unique_id)    records the id, answers "ok"
 *   GET  installcheck.php?hash=..&os=..&k=v..     answers the pairs it got, "ok hash=.. os=.. k=v"
 *   POST str_a.php (com, point), TwitterBtn's     answers a tweet text naming the point
 * A request lacking a field gets 400, any other path 404. Each answered request prints one line.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace GameServer
{
	public static class GameServerHost
	{
		/// <summary>Stages posted to clear_update.php, in order.</summary>
		public static readonly ConcurrentQueue<int> Cleared = new ConcurrentQueue<int>();
		/// <summary>The hash posted with each clear, in the same order.</summary>
		public static readonly ConcurrentQueue<string> ClearHashes = new ConcurrentQueue<string>();
		/// <summary>unique_id of each POST to installcheck.php.</summary>
		public static readonly ConcurrentQueue<string> Installed = new ConcurrentQueue<string>();
		/// <summary>Every line printed, one a request.</summary>
		public static readonly ConcurrentQueue<string> Log = new ConcurrentQueue<string>();

		/// <summary>Starts the server on 127.0.0.1:port (0 = a free port; read it back with Url) and clears what it recorded.</summary>
		public static WebApplication Start(int port)
		{
			Cleared.Clear();
			ClearHashes.Clear();
			Installed.Clear();
			Log.Clear();
			var builder = WebApplication.CreateSlimBuilder();
			builder.Logging.ClearProviders();
			builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port));
			var app = builder.Build();
			app.Run(Answer);
			app.Start();
			return app;
		}

		/// <summary>The address the server listens on, e.g. http://127.0.0.1:5080</summary>
		public static string Url(WebApplication app)
		{
			return app.Urls.First();
		}

		public static void Stop(WebApplication app)
		{
			app.StopAsync().GetAwaiter().GetResult();
			((IDisposable)app).Dispose();
		}

		static async Task Answer(HttpContext ctx)
		{
			var req = ctx.Request;
			string path = req.Path.Value ?? "";
			string name = path.Substring(path.LastIndexOf('/') + 1);
			var form = req.HasFormContentType ? await req.ReadFormAsync() : null;
			Func<string, string> field = key => form != null && form.ContainsKey(key) ? form[key].ToString() : null;
			int number;
			if (name == "clear_update.php" && HttpMethods.IsPost(req.Method))
			{
				string hash = field("hash"), os = field("os"), stage = field("clearstage");
				if (hash == null || os == null || !int.TryParse(stage, out number))
					await Reply(ctx, 400, "clear_update refused", "missing hash, os or clearstage");
				else
				{
					ClearHashes.Enqueue(hash);
					Cleared.Enqueue(number);
					await Reply(ctx, 200, "clear_update stage=" + number + " hash=" + hash, "ok " + number);
				}
			}
			else if (name == "installcheck.php" && HttpMethods.IsPost(req.Method))
			{
				string aid = field("aid"), os = field("os"), id = field("unique_id");
				if (string.IsNullOrEmpty(aid) || string.IsNullOrEmpty(os) || string.IsNullOrEmpty(id))
					await Reply(ctx, 400, "installcheck refused", "missing aid, os or unique_id");
				else
				{
					Installed.Enqueue(id);
					await Reply(ctx, 200, "installcheck unique_id=" + id, "ok");
				}
			}
			else if (name == "installcheck.php" && HttpMethods.IsGet(req.Method))
			{
				if (!req.Query.ContainsKey("hash") || !req.Query.ContainsKey("os"))
					await Reply(ctx, 400, "installcheck get refused", "missing hash or os");
				else
				{
					string pairs = string.Join(" ", req.Query.Select(q => q.Key + "=" + q.Value));
					await Reply(ctx, 200, "installcheck get " + pairs, "ok " + pairs);
				}
			}
			else if (name == "str_a.php" && HttpMethods.IsPost(req.Method))
			{
				if (field("com") == null || !int.TryParse(field("point"), out number))
					await Reply(ctx, 400, "tweet refused", "missing com or point");
				else
					await Reply(ctx, 200, "tweet point=" + number, "ステージ" + number + "までクリアしました！君は脱出できるかな？");
			}
			else
				await Reply(ctx, 404, "not found " + req.Method + " " + path, "not found");
		}

		static Task Reply(HttpContext ctx, int status, string line, string text)
		{
			line = "[server] " + line;
			Log.Enqueue(line);
			Console.WriteLine(line);
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = "text/plain; charset=utf-8";
			return ctx.Response.WriteAsync(text);
		}
	}

	public static class Program
	{
		public static void Main(string[] args)
		{
			var app = GameServerHost.Start(args.Length > 0 ? int.Parse(args[0]) : 5080);
			Console.WriteLine("[server] listening on " + GameServerHost.Url(app));
			app.WaitForShutdown();
		}
	}
}

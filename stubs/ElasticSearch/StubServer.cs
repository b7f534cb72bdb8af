// Stand-in for an Elasticsearch 7.x server: it answers only the requests that the service
// layer's ElasticSearchService sends through NEST 7.17 (root info, index exists/create/delete,
// index/get/delete of a document, bulk, count and search with match_all or multi_match), keeping
// indices and their documents in memory; the mappings sent on create are not kept. Text is
// matched the way the standard analyzer splits it: lower-cased words of letters and digits.
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace ElasticSearchStub
{
    /// <summary>
    /// Requests are handled one at a time behind this gate, unlike Elasticsearch, which serves them
    /// concurrently.
    /// </summary>
    public static class StubServer
    {
        private sealed class Index
        {
            public Dictionary<string, JsonNode> Documents { get; } = new();
        }

        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();
            var indices = new Dictionary<string, Index>();
            var gate = new SemaphoreSlim(1, 1);

            app.Use(async (context, next) =>
            {
                context.Response.Headers["X-elastic-product"] = "Elasticsearch";
                await gate.WaitAsync();
                try { await next(context); }
                finally { gate.Release(); }
            });

            app.MapGet("/", () => Results.Json(new JsonObject
            {
                ["name"] = "stub",
                ["cluster_name"] = "elasticsearch-stub",
                ["version"] = new JsonObject { ["number"] = "7.17.5", ["build_flavor"] = "default", ["build_type"] = "stub", ["lucene_version"] = "8.11.1" },
                ["tagline"] = "You Know, for Search"
            }));

            app.MapMethods("/{index}", new[] { "HEAD" }, (string index) => Results.StatusCode(indices.ContainsKey(index) ? 200 : 404));

            app.MapPut("/{index}", (string index) =>
            {
                if (indices.ContainsKey(index))
                    return Error(400, "resource_already_exists_exception", $"index [{index}] already exists", index);
                indices[index] = new Index();
                return Results.Json(new JsonObject { ["acknowledged"] = true, ["shards_acknowledged"] = true, ["index"] = index });
            });

            app.MapDelete("/{index}", (string index) => indices.Remove(index)
                ? Results.Json(new JsonObject { ["acknowledged"] = true })
                : NoIndex(index));

            app.MapMethods("/{index}/_doc/{id}", new[] { "PUT", "POST" }, async (string index, string id, HttpRequest request) =>
            {
                var result = Store(indices, index, id, (await ReadBody(request))!);
                return Results.Json(result, statusCode: result["result"]!.GetValue<string>() == "created" ? 201 : 200);
            });

            app.MapGet("/{index}/_doc/{id}", (string index, string id) =>
            {
                if (!indices.TryGetValue(index, out var found))
                    return NoIndex(index);
                var answer = new JsonObject { ["_index"] = index, ["_type"] = "_doc", ["_id"] = id, ["found"] = found.Documents.ContainsKey(id) };
                if (!found.Documents.TryGetValue(id, out var source))
                    return Results.Json(answer, statusCode: 404);
                answer["_version"] = 1;
                answer["_source"] = source.DeepClone();
                return Results.Json(answer);
            });

            app.MapDelete("/{index}/_doc/{id}", (string index, string id) =>
            {
                if (!indices.TryGetValue(index, out var found))
                    return NoIndex(index);
                var deleted = found.Documents.Remove(id);
                return Results.Json(new JsonObject { ["_index"] = index, ["_type"] = "_doc", ["_id"] = id, ["result"] = deleted ? "deleted" : "not_found" }, statusCode: deleted ? 200 : 404);
            });

            app.MapMethods("/{index}/_bulk", new[] { "POST", "PUT" }, async (string index, HttpRequest request) =>
            {
                using var reader = new StreamReader(request.Body);
                var lines = (await reader.ReadToEndAsync()).Split('\n', StringSplitOptions.RemoveEmptyEntries);
                var items = new JsonArray();
                for (var i = 0; i < lines.Length; i++)
                {
                    var action = JsonNode.Parse(lines[i])!.AsObject().First();
                    var target = action.Value?["_index"]?.GetValue<string>() ?? index;
                    var id = action.Value?["_id"]?.GetValue<string>() ?? Guid.NewGuid().ToString("N");
                    JsonObject result;
                    if (action.Key == "delete")
                    {
                        var deleted = indices.TryGetValue(target, out var found) && found.Documents.Remove(id);
                        result = new JsonObject { ["_index"] = target, ["_id"] = id, ["result"] = deleted ? "deleted" : "not_found", ["status"] = deleted ? 200 : 404 };
                    }
                    else
                    {
                        result = Store(indices, target, id, JsonNode.Parse(lines[++i])!);
                        result["status"] = result["result"]!.GetValue<string>() == "created" ? 201 : 200;
                    }
                    items.Add(new JsonObject { [action.Key] = result });
                }
                return Results.Json(new JsonObject { ["took"] = 1, ["errors"] = false, ["items"] = items });
            });

            app.MapMethods("/{index}/_count", new[] { "GET", "POST" }, async (string index, HttpRequest request) =>
            {
                if (!indices.TryGetValue(index, out var found))
                    return NoIndex(index);
                var query = (await ReadBody(request))?["query"];
                return Results.Json(new JsonObject { ["count"] = found.Documents.Values.Count(d => Score(query, d) > 0), ["_shards"] = Shards() });
            });

            app.MapMethods("/{index}/_search", new[] { "GET", "POST" }, async (string index, HttpRequest request) =>
            {
                if (!indices.TryGetValue(index, out var found))
                    return NoIndex(index);
                var body = await ReadBody(request);
                var size = body?["size"]?.GetValue<int>() ?? 10;
                var from = body?["from"]?.GetValue<int>() ?? 0;
                var matches = found.Documents
                    .Select(d => (Id: d.Key, Source: d.Value, Score: Score(body?["query"], d.Value)))
                    .Where(m => m.Score > 0)
                    .OrderByDescending(m => m.Score)
                    .ToList();
                var hits = new JsonArray();
                foreach (var match in matches.Skip(from).Take(size))
                    hits.Add(new JsonObject { ["_index"] = index, ["_type"] = "_doc", ["_id"] = match.Id, ["_score"] = match.Score, ["_source"] = match.Source.DeepClone() });
                return Results.Json(new JsonObject
                {
                    ["took"] = 1,
                    ["timed_out"] = false,
                    ["_shards"] = Shards(),
                    ["hits"] = new JsonObject
                    {
                        ["total"] = new JsonObject { ["value"] = matches.Count, ["relation"] = "eq" },
                        ["max_score"] = matches.Count > 0 ? matches[0].Score : null,
                        ["hits"] = hits
                    }
                });
            });

            return app;
        }

        private static JsonObject Store(Dictionary<string, Index> indices, string index, string id, JsonNode source)
        {
            if (!indices.TryGetValue(index, out var found))
                indices[index] = found = new Index();
            var created = !found.Documents.ContainsKey(id);
            found.Documents[id] = source;
            // _version is always 1 and _seq_no always 0 in this stub, unlike Elasticsearch, which
            // raises both on each write to a document.
            return new JsonObject { ["_index"] = index, ["_type"] = "_doc", ["_id"] = id, ["_version"] = 1, ["result"] = created ? "created" : "updated", ["_shards"] = Shards(), ["_seq_no"] = 0, ["_primary_term"] = 1 };
        }

        /// <summary>
        /// How well a document answers the query: 0 when it does not match. No query or match_all
        /// matches every document; multi_match counts the query's words found in the named fields.
        /// </summary>
        private static double Score(JsonNode? query, JsonNode document)
        {
            if (query is null || query["match_all"] is not null)
                return 1;
            var multiMatch = query["multi_match"] ?? throw new BadHttpRequestException("only match_all and multi_match queries are served");
            var words = Words(multiMatch["query"]!.ToString());
            // A field boost after ^ is cut off and ignored here, unlike Elasticsearch, which
            // weights that field's score by it.
            var fields = multiMatch["fields"]!.AsArray().Select(f => f!.GetValue<string>().Split('^')[0]);
            var fieldWords = fields.SelectMany(f => Words(document[f]?.ToString())).ToHashSet();
            // The score is just the number of query words found in any of the fields, not
            // Elasticsearch's BM25 relevance, so hits with the same count tie.
            return words.Count(fieldWords.Contains);
        }

        private static List<string> Words(string? text) =>
            Regex.Split((text ?? "").ToLowerInvariant(), @"[^\p{L}\p{N}]+").Where(w => w.Length > 0).ToList();

        private static async Task<JsonNode?> ReadBody(HttpRequest request)
        {
            using var reader = new StreamReader(request.Body);
            var text = await reader.ReadToEndAsync();
            return string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text);
        }

        private static JsonObject Shards() => new() { ["total"] = 1, ["successful"] = 1, ["skipped"] = 0, ["failed"] = 0 };

        private static IResult NoIndex(string index) => Error(404, "index_not_found_exception", $"no such index [{index}]", index);

        private static IResult Error(int status, string type, string reason, string index)
        {
            var cause = new JsonObject { ["type"] = type, ["reason"] = reason, ["index"] = index };
            return Results.Json(new JsonObject { ["error"] = new JsonObject { ["root_cause"] = new JsonArray(cause.DeepClone()), ["type"] = type, ["reason"] = reason, ["index"] = index }, ["status"] = status }, statusCode: status);
        }
    }
}

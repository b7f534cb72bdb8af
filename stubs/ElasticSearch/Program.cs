// Stand-in for an Elasticsearch 7.x server, for machines where none can be had. Start it with
// `dotnet run --project stubs/ElasticSearch --urls http://127.0.0.1:9200`. See StubServer.
ElasticSearchStub.StubServer.Build(args).Run();

global using System.Net;
global using System.Text.Json;
global using Xunit;
global using static System.Net.Http.HttpMethod;

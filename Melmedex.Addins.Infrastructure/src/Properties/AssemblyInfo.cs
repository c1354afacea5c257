using System.Runtime.CompilerServices;

// The tests reach the internal file-list and sandbox rules directly.
[assembly: InternalsVisibleTo("Infrastructure.Tests")]

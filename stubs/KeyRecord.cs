// Stand-in for the platform's table-valued key operations: key records, and a query over a list of
// them that the database composes into the caller's query, every key value sent as a parameter.
using Microsoft.EntityFrameworkCore;

namespace Briraria.Platform.Storage.EntityFrameworkCore.TvpOperations
{
    public class KeyRecord<T1>
    {
        public KeyRecord(T1 item1)
        {
            Item1 = item1;
        }

        public T1 Item1 { get; private set; }
    }

    public class KeyRecord<T1, T2, T3, T4>
    {
        public KeyRecord(T1 item1, T2 item2, T3 item3, T4 item4)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
        }

        public T1 Item1 { get; private set; }
        public T2 Item2 { get; private set; }
        public T3 Item3 { get; private set; }
        public T4 Item4 { get; private set; }
    }
}

namespace Briraria.Platform.Storage.EntityFrameworkCore.TvpOperations.Extensions
{
    public static class KeyRecordQueryableExtensions
    {
        public static IQueryable<KeyRecord<T1>> AsQueryable<T1>(this IDbContext context, IEnumerable<KeyRecord<T1>> records)
        {
            return Query<KeyRecord<T1>>(context, records.Select(p => new object[] { p.Item1 }), 1);
        }

        public static IQueryable<KeyRecord<T1, T2, T3, T4>> AsQueryable<T1, T2, T3, T4>(this IDbContext context, IEnumerable<KeyRecord<T1, T2, T3, T4>> records)
        {
            return Query<KeyRecord<T1, T2, T3, T4>>(context, records.Select(p => new object[] { p.Item1, p.Item2, p.Item3, p.Item4 }), 4);
        }

        /// <summary>
        /// One SELECT of parameters a record, joined by UNION ALL; no records give one row of NULLs
        /// that WHERE 1 = 0 drops.
        /// </summary>
        private static IQueryable<T> Query<T>(IDbContext context, IEnumerable<object[]> rows, int columns)
        {
            var values = rows.ToList();
            var columnNumbers = Enumerable.Range(1, columns).ToList();
            var sql = values.Count == 0
                ? $"SELECT {string.Join(", ", columnNumbers.Select(c => $"NULL AS Item{c}"))} WHERE 1 = 0"
                : string.Join(" UNION ALL ", values.Select((_, row) => $"SELECT {string.Join(", ", columnNumbers.Select(c => $"{{{row * columns + c - 1}}} AS Item{c}"))}"));
            return context.Database.SqlQueryRaw<T>(sql, values.SelectMany(p => p).ToArray());
        }
    }
}

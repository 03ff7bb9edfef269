/*
 * Response carrying a Guid transaction id.
 */
using System;

namespace ZenleTia.To.Models.Response
{
    public class TransactionIdView
    {
        public Guid Id { get; set; }
    }
}

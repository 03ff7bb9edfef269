/*
 * Request model for an event with a name, a description, and From and To timestamps.
 */
using System;

namespace ZenleTia.To.Models.Request
{
    public class EventReq {

        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public string Name { get; set; }
        public string Description { get; set; }
    }
}

/*
 * Request body for the second registration step, adding URL key-value pairs and tag strings to the
 * institution given by _Id.
 */
using System.Collections.Generic;

namespace ZenleTia.To.Models.Request
{
    public class UpdateInstitutionRegisterSecondStepReq
    {
        public string _Id { get; set; }
        public List<Kvpair> Urls { get; set; }
        public List<string> Tags { get; set; }
    }
}

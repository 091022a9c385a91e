/*
 * A phone number split into optional numeric parts plus its kind.
 */
namespace ContactPoint.Common.Contacts {
    public class Phone {
        /// <summary>
        /// Nullable, so an unset part stays null, distinct from zero.
        /// </summary>
        public int? AreadCode { get; set; }
        public int? Prefix { get; set; }
        public int? Number { get; set; }
        public int? AdditionalCode { get; set; }
        public PhoneType PhoneType { get; set; }
    }
}

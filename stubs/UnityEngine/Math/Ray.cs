// Unity stand-in (stubs/): ray value type (origin + unit direction); written for this project, not Unity's code.
namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 _direction;

        /// direction is stored normalized.
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            _direction = direction;
            _direction.Normalize();
        }

        public Vector3 origin { get; set; }

        public Vector3 direction
        {
            get { return _direction; }
            set
            {
                _direction = value;
                _direction.Normalize();
            }
        }

        /// The point distance units along the ray.
        public Vector3 GetPoint(float distance) { return origin + _direction * distance; }
    }
}

/*
 * Holds one fire-extinguisher check: tank identity and location, who checked and inserted it and
 * when, six checked items, and an image path. Each item (line, bolt, outside, gauge, obstacle,
 * chemical) has a text R field and an int S field. The two fields of each pair are stored
 * independently, and nothing here keeps them in step.
 */
namespace CyviMex.Models
{
    class ParamFireExtinguisher
    {
        public string ID { get; set; }
        public string Code { get; set; }
        public string Place { get; set; }
        public string TankPosition { get; set; }
        public string TankType { get; set; }
        public string TankSize { get; set; }
        public string UserCheck { get; set; }
        public string DateCheck { get; set; }
        public string TimeCheck { get; set; }
        public string UserInsert { get; set; }
        public string DateInsert { get; set; }
        public string UserInsertCode { get; set; }
        public string lineR { get; set; }
        public string boltR { get; set; }
        public string outsideR { get; set; }
        public string gaugeR { get; set; }
        public string obstacleR { get; set; }
        public string chemicalR { get; set; }
        public int lineS { get; set; }
        public int boltS { get; set; }
        public int outsideS { get; set; }
        public int gaugeS { get; set; }
        public int obstacleS { get; set; }
        public int chemicalS { get; set; }
        public string ImagePath { get; set; }
    }
}

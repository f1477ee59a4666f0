/*
 * Builds a small exhibition graph in memory for the entity and report tests. It holds a standard
 * rated from 80 to 100, a root breed node with red and blue colour children, a one-animal unit and
 * a competition over that unit that ranks by colour. Register creates a registration for a new
 * exhibitor of this exhibition, lets the registration create its boxes, and hands judging points
 * to the animals in box order.
 */
using System;
using System.Linq;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Tests.Entities
{
    /// <summary>
    /// An exhibition in memory: one standard with a colour level, a breed with two colours, a
    /// single-animal unit and a competition that ranks by colour.
    /// </summary>
    internal class SampleShow
    {
        public readonly Exhibition Exhibition = new Exhibition { Id = Guid.NewGuid(), Name = "Sample show" };
        public readonly AnimalStandard Standard = new AnimalStandard { Id = Guid.NewGuid(), HasColorLevel = true, RatingMin = 80, RatingMax = 100 };
        public readonly Node Breed;
        public readonly Node Red;
        public readonly Node Blue;
        public readonly Unit Single;
        public readonly DefaultCompetition Competition;

        public SampleShow()
        {
            Breed = new Node { Id = Guid.NewGuid(), Standard = Standard, IsRootNode = true, Sort = 1 };
            Breed.NameCaptions.Add(new Caption("de", "Rex"));
            // Red gets sort 1 and blue sort 2, which the tests rely on wherever the standard order
            // decides.
            Red = AddColor("Rot", 1);
            Blue = AddColor("Blau", 2);
            Single = new Unit { Id = Guid.NewGuid(), Standard = Standard, AnimalCount = 1, AnimalBoxCount = 1, Sort = 1 };
            Competition = new DefaultCompetition { Id = Guid.NewGuid(), Standard = Standard, RankingLevel = RankingLevel.Color };
            Competition.CompetitionUnits.Add(new CompetitionUnit { Unit = Single, Competition = Competition });
        }

        private Node AddColor(string name, int sort)
        {
            var color = new Node { Id = Guid.NewGuid(), Standard = Standard, Parent = Breed, Sort = sort };
            color.NameCaptions.Add(new Caption("de", name));
            Breed.Children.Add(color);
            return color;
        }

        /// <summary>
        /// Registers on the single-animal unit.
        /// </summary>
        public Registration Register(Node node, string exhibitorName, int number, params double[] points)
        {
            return Register(Single, node, exhibitorName, number, points);
        }

        /// <summary>
        /// A registration of the unit on the node, its animals judged with the given points.
        /// </summary>
        public Registration Register(Unit unit, Node node, string exhibitorName, int number, params double[] points)
        {
            var registration = new Registration
            {
                Number = number,
                Unit = unit,
                Node = node,
                Exhibitor = new Exhibitor { Exhibition = Exhibition, Individual = new Individual { LastName = exhibitorName } },
            };
            // Points are given only after InitBoxes, because the animals are read from the boxes
            // it creates.
            registration.InitBoxes();
            var animals = registration.Boxes.SelectMany(b => b.Animals).ToList();
            // Points go to animals in order. Fewer points than animals leave the rest unjudged,
            // and more points than animals make the list index throw.
            for (int i = 0; i < points.Length; i++)
            {
                animals[i].Judgement = new NumericRating(points[i]);
            }
            return registration;
        }
    }
}

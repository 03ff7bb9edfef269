using System;
using System.Collections.Generic;
using Xunit;
using ZenleTia.Model.Denormalized;
using ZenleTia.To.Models;
using ZenleTia.To.Models.Response;
using ZenleTia.To.Models.Response.Denormalized;

namespace ZenleTia.Tests
{
    public class ModelsTests
    {
        [Fact]
        public void ImplicitConversionsCopyTheFieldsEachOneCopies()
        {
            var images = new List<string> { "a.png" };
            var expo = new ExpoView { DocumentId = "d1", Id = "1", Title = "Spring", Year = 2016, Thumbnail = "t", Venue = "Hall", TotalPieces = 3, TotalIndividuals = 2, Images = images, DateAdded = new DateTime(2016, 1, 2), LastView = new DateTime(2016, 3, 4) };

            ExpoDenormalized<ExpoView> expoCopy = expo;
            Assert.Equal(("d1", "1", "Spring", 2016, "t", "Hall", 3, 2), (expoCopy.DocumentId, expoCopy.Id, expoCopy.Title, expoCopy.Year, expoCopy.Thumbnail, expoCopy.Venue, expoCopy.TotalPieces, expoCopy.TotalIndividuals));
            Assert.Same(images, expoCopy.Images);

            // The timed copy has its own list of fields: the dates too, and the same Images.
            ExpoTimeDenormalized<ExpoView> timed = expo;
            Assert.Equal(("d1", "1", "Spring", 2016, "t", "Hall", 3, 2), (timed.DocumentId, timed.Id, timed.Title, timed.Year, timed.Thumbnail, timed.Venue, timed.TotalPieces, timed.TotalIndividuals));
            Assert.Equal((new DateTime(2016, 1, 2), new DateTime(2016, 3, 4)), (timed.DateAdded, timed.LastView));
            Assert.Same(images, timed.Images);

            var urls = new List<Kvpair> { new Kvpair { Key = "web", Value = "http://a" } };
            var artist = new IndividualView { DocumentId = "d2", Id = "2", Name = "Ana", LastName = "Gil", ProfilePhoto = "p", TotalPieces = 5, TotalExpos = 4, Images = images, Urls = urls };
            IndividualDenormalized<IndividualView> person = artist;
            Assert.Equal(("d2", "2", "Ana", "Gil", "p", 5, 4), (person.DocumentId, person.Id, person.Name, person.LastName, person.ProfilePhoto, person.TotalPieces, person.TotalExpos));
            Assert.Equal("Ana Gil", person.FullName);
            Assert.Same(images, person.Images);
            Assert.Same(urls, person.Urls);

            IndividualCellDenormalized<IndividualView> personCell = artist;
            Assert.Equal(("d2", "2", "Ana", "Gil", "p", 5), (personCell.DocumentId, personCell.Id, personCell.Name, personCell.LastName, personCell.ProfilePhoto, personCell.TotalPieces));
            Assert.Same(images, personCell.Images);

            var dimensions = new List<DimensionView> { new DimensionView() };
            var piece = new PieceView { DocumentId = "d3", Id = "3", Title = "Sea", Thumbnail = "s", Images = images, Views = 7, Likes = 6, Year = "1999", Technique = "oil", Dimensions = dimensions, Note = "n" };
            PieceDenormalized<PieceView> pieceCopy = piece;
            Assert.Equal(("d3", "3", "Sea", "s"), (pieceCopy.DocumentId, pieceCopy.Id, pieceCopy.Title, pieceCopy.Thumbnail));
            Assert.Same(images, pieceCopy.Images);

            PieceCellDenormalized<PieceView> pieceCell = piece;
            Assert.Equal(("d3", "3", "Sea", 7L, 6L, "s", "1999", "oil", "n"), (pieceCell.DocumentId, pieceCell.Id, pieceCell.Title, pieceCell.Views, pieceCell.Likes, pieceCell.Thumbnail, pieceCell.Year, pieceCell.Technique, pieceCell.Note));
            Assert.Same(images, pieceCell.Images);
            Assert.Same(dimensions, pieceCell.Dimensions);
        }
    }
}

<?xml version="1.0" encoding="utf-8"?>
<!--
	Turns the DocBook book into web pages, all in one file split by WebOutput at each line
	<DIV class="snip">NAME</DIV>: the top page (the summary and the contents, tocLevels deep) and
	one page per part, reference and refentry, rendered as for HTML Help.
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
	xmlns:d="http://docbook.org/ns/docbook" exclude-result-prefixes="d">

	<xsl:import href="GenerateHelp1.xslt"/>

	<xsl:output method="html" indent="no" encoding="us-ascii"/>

	<!-- 1: sources, 2: and item lists, 3: and items -->
	<xsl:param name="tocLevels" select="3"/>
	<!-- the file name of the top page -->
	<xsl:param name="topPage" select="'index.html'"/>

	<xsl:template match="/">
		<xsl:call-template name="page">
			<xsl:with-param name="file" select="$topPage"/>
			<xsl:with-param name="title" select="d:book/d:info/d:keywordset/d:keyword"/>
			<xsl:with-param name="content">
				<xsl:apply-templates select="d:book/d:preface/*"/>
				<div class="toc">
					<h2>Contents</h2>
					<ul><xsl:apply-templates select="d:book/d:part" mode="webtoc"/></ul>
				</div>
			</xsl:with-param>
		</xsl:call-template>
		<xsl:apply-templates select="d:book/d:part | d:book/d:part/d:reference | d:book/d:part/d:reference/d:refentry" mode="page"/>
	</xsl:template>

	<xsl:template match="*" mode="webtoc">
		<xsl:param name="level" select="1"/>
		<li>
			<a><xsl:attribute name="href"><xsl:apply-templates select="." mode="file"/></xsl:attribute><xsl:apply-templates select="." mode="title"/></a>
			<xsl:if test="$level &lt; $tocLevels and (d:reference | d:refentry)">
				<ul><xsl:apply-templates select="d:reference | d:refentry" mode="webtoc"><xsl:with-param name="level" select="$level + 1"/></xsl:apply-templates></ul>
			</xsl:if>
		</li>
	</xsl:template>

	<xsl:template name="header">
		<xsl:param name="file"/>
		<xsl:if test="$file != $topPage"><p class="nav"><a href="{$topPage}">Contents</a></p></xsl:if>
	</xsl:template>
</xsl:stylesheet>
